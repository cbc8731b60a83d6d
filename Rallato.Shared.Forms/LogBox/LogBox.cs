using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Shows a job's log (a LogBoxSource) in a read-only box under a line of help text, modal to the given
    /// window.
    /// </summary>
    public class LogBox : Form
    {
        private readonly Label _helpLabel = new Label();
        private readonly TextBox _logTextBox = new TextBox();
        private readonly Button _okButton = new Button();

        public LogBox(LogBoxSource source, string caption, string helpText)
        {
            Text = caption;
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _helpLabel.Text = helpText;
            _helpLabel.Dock = DockStyle.Top;
            _helpLabel.Height = 28;
            _helpLabel.TextAlign = ContentAlignment.MiddleLeft;

            _logTextBox.Multiline = true;
            _logTextBox.ReadOnly = true;
            _logTextBox.ScrollBars = ScrollBars.Both;
            _logTextBox.WordWrap = false;
            _logTextBox.Dock = DockStyle.Fill;
            _logTextBox.Lines = new System.Collections.Generic.List<string>(source).ToArray();

            _okButton.Text = "OK";
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Dock = DockStyle.Bottom;
            AcceptButton = _okButton;

            Controls.Add(_logTextBox);
            Controls.Add(_helpLabel);
            Controls.Add(_okButton);
        }

        public static DialogResult Show(LogBoxSource source, IntPtr ownerHandle, string caption, string helpText)
        {
            using (var box = new LogBox(source, caption, helpText))
            {
                var owner = ownerHandle == IntPtr.Zero ? null : Control.FromHandle(ownerHandle);
                return owner != null ? box.ShowDialog(owner) : box.ShowDialog();
            }
        }
    }
}
