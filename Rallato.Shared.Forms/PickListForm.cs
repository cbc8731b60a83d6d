using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The layout that the pickers share: a list (under a search box where asked) with OK and Cancel; a
    /// double click on an entry is OK.
    /// </summary>
    public class PickListForm : Form
    {
        protected readonly TextBox _search = new TextBox { Dock = DockStyle.Top };
        protected readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        protected PickListForm(string title, Size clientSize, bool withSearch)
        {
            Text = title;
            ClientSize = clientSize;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_list);
            if (withSearch)
                Controls.Add(_search);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.DoubleClick += delegate { if (_list.SelectedItem != null) DialogResult = DialogResult.OK; };
        }
    }
}
