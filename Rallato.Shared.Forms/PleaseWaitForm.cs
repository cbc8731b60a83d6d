using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// A modal "please wait" window: the caption, a message and a moving progress bar. The caller
    /// shows it with ShowDialog while a background worker runs and closes it when the work is done.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        public PleaseWaitForm(string caption, string message)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 80);
            Label label = new Label { Text = message, AutoSize = false, Location = new Point(12, 12), Size = new Size(296, 24) };
            ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 44), Size = new Size(296, 20) };
            Controls.Add(label);
            Controls.Add(bar);
        }
    }
}
