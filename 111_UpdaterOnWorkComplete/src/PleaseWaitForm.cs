using System.Drawing;
using System.Windows.Forms;

namespace Updater_OnWorkComplete
{
    /// <summary>
    /// The "please wait" window shown while the file replacer works: a message and a moving progress
    /// bar, filled when the work is done. 237's replacer shows the same window.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        private readonly Label messageLabel;
        private readonly ProgressBar progressBar;

        public PleaseWaitForm()
        {
            Text = "Pelnero Update Manager";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 90);
            messageLabel = new Label { Text = "Please wait while the update is completed...", Location = new Point(12, 12), Size = new Size(376, 32) };
            progressBar = new ProgressBar { Location = new Point(12, 52), Size = new Size(376, 20), Style = ProgressBarStyle.Marquee };
            Controls.Add(messageLabel);
            Controls.Add(progressBar);
        }

        public void SetLabel(string text)
        {
            messageLabel.Text = text;
        }

        public void FillProgressToFull()
        {
            progressBar.Style = ProgressBarStyle.Blocks;
            progressBar.Value = progressBar.Maximum;
        }
    }
}
