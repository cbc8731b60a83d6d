using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The appointment's time pattern (278's EditTimePatternFormWrap): one character a time block, as
    /// AppointmentRecord.ApptPattern keeps it ('0' free, '1' and '2' the first and second resource, '3' both).
    /// A block is timeBlockSize five-minute units; the appointment's length follows the pattern's.
    /// </summary>
    public class EditTimePatternForm : Form
    {
        private readonly TextBox textPattern = new TextBox { Name = "textPattern", Location = new Point(100, 12), Width = 260, CharacterCasing = CharacterCasing.Upper };
        private readonly Label labelLength = new Label { Name = "labelLength", AutoSize = true, Location = new Point(100, 44) };
        private readonly int blockMinutes;
        private readonly int maxBlocks;
        private readonly bool useUnits;

        private EditTimePatternForm(int timeBlockSize, int maxBlocks, string pattern, bool useUnits)
        {
            blockMinutes = Math.Max(timeBlockSize, 1) * 5;
            this.maxBlocks = maxBlocks;
            this.useUnits = useUnits;
            Text = "Edit Time Pattern";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 110);
            textPattern.MaxLength = maxBlocks;
            textPattern.Text = pattern ?? string.Empty;
            textPattern.TextChanged += (s, e) => ShowLength();
            var ok = new Button { Name = "buttonOk", Text = "OK", Location = new Point(204, 76) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(286, 76), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                string error = Check(textPattern.Text);
                if (error == null)
                    DialogResult = DialogResult.OK;
                else
                    MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            };
            Controls.AddRange(new Control[] { new Label { Text = "Pattern:", AutoSize = true, Location = new Point(12, 15) },
                new Label { Text = "Length:", AutoSize = true, Location = new Point(12, 44) }, textPattern, labelLength, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ShowLength();
        }

        private void ShowLength()
        {
            int blocks = textPattern.Text.Length;
            labelLength.Text = useUnits ? blocks + " units" : blocks * blockMinutes + " minutes";
        }

        private string Check(string pattern)
        {
            if (pattern.Length == 0)
                return "Enter at least one time block.";
            if (pattern.Length > maxBlocks)
                return "The pattern can hold at most " + maxBlocks + " time blocks.";
            if (pattern.Any(c => c < '0' || c > '3'))
                return "Each time block is 0 (free), 1, 2 or 3.";
            return null;
        }

        /// <summary>Edits the pattern; on OK the pattern and the length in minutes that it covers go back.</summary>
        public static bool Launch(IWin32Window parent, ref int apptLen, int timeBlockSize, int maxBlocks, ref string timePattern, bool useUnits)
        {
            using (var form = new EditTimePatternForm(timeBlockSize, maxBlocks, timePattern, useUnits))
            {
                if (form.ShowDialog(parent) != DialogResult.OK)
                    return false;
                timePattern = form.textPattern.Text;
                apptLen = timePattern.Length * form.blockMinutes;
                return true;
            }
        }
    }
}
