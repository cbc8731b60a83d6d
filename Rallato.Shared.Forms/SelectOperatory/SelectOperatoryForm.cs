using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Misc;

namespace Rallato.Shared.Forms.SelectOperatory
{
    /// <summary>Picks one operatory of the practice (admin.operatory_view), as "id  title".</summary>
    public class SelectOperatoryForm : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        private SelectOperatoryForm(string currentId)
        {
            Text = "Select Operatory";
            ClientSize = new Size(280, 320);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (RscOpRecord op in EntityCollection<RscOpRecord>.LoadAll().OrderBy(o => o.RscId))
                _list.Items.Add(new Item(op));
            _list.SelectedItem = _list.Items.Cast<Item>().FirstOrDefault(i => string.Equals(i.Id, currentId, StringComparison.OrdinalIgnoreCase));
            if (_list.SelectedIndex < 0 && _list.Items.Count > 0)
                _list.SelectedIndex = 0;
            _list.DoubleClick += delegate { if (_list.SelectedItem != null) DialogResult = DialogResult.OK; };
        }

        /// <summary>Shows the operatories with the current one selected; OK gives the picked one's id.</summary>
        public static DialogResult Launch(string currentId, ref string operatoryId)
        {
            using (var form = new SelectOperatoryForm(currentId))
            {
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK && form._list.SelectedItem != null)
                    operatoryId = ((Item)form._list.SelectedItem).Id;
                else if (result == DialogResult.OK)
                    result = DialogResult.Cancel;
                return result;
            }
        }

        private sealed class Item
        {
            public readonly string Id;
            private readonly string _title;

            public Item(RscOpRecord op)
            {
                Id = (op.RscId ?? string.Empty).Trim();
                _title = op.Title;
            }

            public override string ToString()
            {
                return Id + "  " + _title;
            }
        }
    }
}
