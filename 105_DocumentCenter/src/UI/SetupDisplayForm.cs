using System.Drawing;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace DocumentCenter.UI
{
    /// <summary>
    /// The Document Center Display setup: the background colours of the image display (top and bottom) and the
    /// order of the documents by date. OK stores them in the Document Center settings, which tell the open windows.
    /// </summary>
    public class SetupDisplayForm : Form
    {
        private readonly Button _topColorButton = new Button { Left = 150, Top = 12, Width = 90 };
        private readonly Button _bottomColorButton = new Button { Left = 150, Top = 44, Width = 90 };
        private readonly ComboBox _sortOrderCombo = new ComboBox { Left = 150, Top = 78, Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };

        private SetupDisplayForm()
        {
            Text = "Document Center Display";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(290, 150);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 122, Top = 114, Width = 75 };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 203, Top = 114, Width = 75 };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Background top:", Left = 12, Top = 16, Width = 130 }, _topColorButton,
                new Label { Text = "Background bottom:", Left = 12, Top = 48, Width = 130 }, _bottomColorButton,
                new Label { Text = "Documents by date:", Left = 12, Top = 81, Width = 130 }, _sortOrderCombo,
                okButton, cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            _topColorButton.BackColor = DCSettingsManager.DisplayColor_Top;
            _bottomColorButton.BackColor = DCSettingsManager.DisplayColor_Bottom;
            _topColorButton.Click += (s, e) => PickColor(_topColorButton);
            _bottomColorButton.Click += (s, e) => PickColor(_bottomColorButton);
            _sortOrderCombo.Items.AddRange(new object[] { SortOrder.Ascending, SortOrder.Descending });
            _sortOrderCombo.SelectedItem = DCSettingsManager.DateSortOrder == SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
        }

        public static void Launch()
        {
            using (var form = new SetupDisplayForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    form.Save();
            }
        }

        private static void PickColor(Button button)
        {
            using (var dialog = new ColorDialog { Color = button.BackColor })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    button.BackColor = dialog.Color;
            }
        }

        private void Save()
        {
            if (DCSettingsManager.DisplayColor_Top != _topColorButton.BackColor)
                DCSettingsManager.DisplayColor_Top = _topColorButton.BackColor;
            if (DCSettingsManager.DisplayColor_Bottom != _bottomColorButton.BackColor)
                DCSettingsManager.DisplayColor_Bottom = _bottomColorButton.BackColor;
            if (DCSettingsManager.DateSortOrder != (SortOrder)_sortOrderCombo.SelectedItem)
                DCSettingsManager.DateSortOrder = (SortOrder)_sortOrderCombo.SelectedItem;
        }
    }
}
