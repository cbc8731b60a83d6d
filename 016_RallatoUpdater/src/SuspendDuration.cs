using System.Drawing;
using System.Windows.Forms;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// Asks how long to suspend an update (a day, a week or a month); SuspendPeriod is the choice,
    /// None when cancelled.
    /// </summary>
    public class SuspendDuration : Form
    {
        private readonly ComboBox periodComboBox;

        public SuspendDuration(LocalUpdateItem updateItem)
        {
            Text = "Suspend Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 120);
            var label = new Label { Text = $"Suspend \"{updateItem.DisplayName}\" for:", Location = new Point(12, 12), Size = new Size(336, 20) };
            periodComboBox = new ComboBox { Location = new Point(12, 40), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            periodComboBox.Items.AddRange(new object[] { "1 Day", "1 Week", "1 Month" });
            periodComboBox.SelectedIndex = 1;
            var okButton = new Button { Text = "OK", Location = new Point(192, 84), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Location = new Point(273, 84), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, periodComboBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public PostponePeriod SuspendPeriod
        {
            get
            {
                if (DialogResult != DialogResult.OK)
                {
                    return PostponePeriod.None;
                }
                switch (periodComboBox.SelectedIndex)
                {
                    case 0: return PostponePeriod.Day;
                    case 1: return PostponePeriod.Week;
                    case 2: return PostponePeriod.Month;
                    default: return PostponePeriod.None;
                }
            }
        }
    }
}
