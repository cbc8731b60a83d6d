using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.Export
{
    /// <summary>Asks for the folder that several exported documents are written to.</summary>
    public class MultiExportForm : Form
    {
        private readonly TextBox _folder = new TextBox { Location = new Point(12, 32), Size = new Size(300, 20) };

        public MultiExportForm(string initialDirectory)
        {
            Text = "Export Documents";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(410, 100);
            _folder.Text = initialDirectory;
            var label = new Label { Text = "Export the selected documents to this folder:", Location = new Point(12, 12), AutoSize = true };
            var browse = new Button { Text = "Browse...", Location = new Point(320, 30) };
            var ok = new Button { Text = "OK", Location = new Point(239, 66) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(320, 66) };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = _folder.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _folder.Text = dialog.SelectedPath;
                }
            };
            ok.Click += (s, e) =>
            {
                if (!System.IO.Directory.Exists(_folder.Text))
                {
                    MessageBox.Show("The folder does not exist.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, _folder, browse, ok, cancel });
        }

        /// <summary>The chosen folder.</summary>
        public string Directory => _folder.Text;
    }
}
