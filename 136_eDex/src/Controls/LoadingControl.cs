using System;
using System.Drawing;
using System.Windows.Forms;

namespace eDex.Controls
{
    /// <summary>The notice shown over the list while the directory loads, with a button that stops the load.</summary>
    public class LoadingControl : UserControl
    {
        public event EventHandler AbortRequested;

        public LoadingControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Info;
            Label label = new Label { Text = "Loading contacts, please wait...", AutoSize = true, Location = new Point(12, 14) };
            Button abort = new Button { Text = "Stop", Location = new Point(12, 42) };
            abort.Click += (s, e) => AbortRequested?.Invoke(this, e);
            Controls.Add(label);
            Controls.Add(abort);
        }
    }
}
