using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ChangeFees
{
    /// <summary>Reports one line of progress.</summary>
    public delegate void UpdateProgressTextCallback(string message);

    /// <summary>
    /// Runs the update on a worker thread while it shows the progress messages that the update
    /// reports; the window can be closed once the update has ended.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label labelMessage = new Label { Name = "labelMessage", Dock = DockStyle.Top, Height = 40 };
        private readonly TextBox textProgress = new TextBox { Name = "textProgress", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button buttonClose = new Button { Name = "buttonClose", Text = "Close", Dock = DockStyle.Bottom, Enabled = false };
        private readonly Action<Form> work;

        public ProgressForm(string message, Action<Form> work)
        {
            this.work = work;
            Text = "Canada Update Fees Utility";
            ClientSize = new Size(420, 260);
            labelMessage.Text = message;
            buttonClose.Click += (sender, e) => Close();
            Controls.Add(textProgress);
            Controls.Add(labelMessage);
            Controls.Add(buttonClose);
            FormClosing += (sender, e) => e.Cancel = !buttonClose.Enabled;
            Shown += (sender, e) => new Thread(Run) { IsBackground = true }.Start();
        }

        /// <summary>Adds a line; may be called from the worker thread.</summary>
        public void UpdateProgressText(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(UpdateProgressText), message);
                return;
            }
            textProgress.AppendText(message + Environment.NewLine);
        }

        private void Run()
        {
            try
            {
                work(this);
            }
            catch (Exception ex)
            {
                UpdateProgressText(ex.Message);
            }
            BeginInvoke(new Action(() => buttonClose.Enabled = true));
        }
    }
}
