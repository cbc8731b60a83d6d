using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.Unpacker
{
    /// <summary>Asks whether all documents should be unpacked (a long job that writes every page out).</summary>
    public static class UnpackWarningForm
    {
        public static DialogResult Launch()
        {
            return MessageBox.Show(
                "Every Document Center document will be written out as plain files, one folder per document.\r\n" +
                "This can take a long time. Continue?",
                "Unpack Documents", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
    }

    /// <summary>Asks for the folder and unpacks every document into it (Unpacker), showing the progress.</summary>
    public class UnpackForm : Form
    {
        private readonly TextBox _folder = new TextBox { Location = new Point(12, 12), Size = new Size(300, 20) };
        private readonly ProgressBar _progress = new ProgressBar { Location = new Point(12, 44), Size = new Size(383, 20) };
        private readonly Label _status = new Label { Location = new Point(12, 70), Size = new Size(383, 20) };
        private readonly Button _start = new Button { Text = "Unpack", Location = new Point(239, 96) };
        private readonly Button _close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(320, 96) };
        private Unpacker _unpacker;

        public UnpackForm()
        {
            Text = "Unpack Documents";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(407, 130);
            _folder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var browse = new Button { Text = "Browse...", Location = new Point(320, 10) };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = _folder.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _folder.Text = dialog.SelectedPath;
                }
            };
            _start.Click += Start_Click;
            CancelButton = _close;
            Controls.AddRange(new Control[] { _folder, browse, _progress, _status, _start, _close });
            FormClosing += (s, e) => _unpacker?.Abort();
        }

        private void Start_Click(object sender, EventArgs e)
        {
            if (!System.IO.Directory.Exists(_folder.Text))
            {
                MessageBox.Show("The folder does not exist.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _start.Enabled = false;
            _unpacker = new Unpacker(_folder.Text);
            _unpacker.Begin(this, OnProgress);
        }

        private void OnProgress(string zedFile, int position, int totalCount)
        {
            _progress.Maximum = Math.Max(1, totalCount);
            _progress.Value = Math.Min(_progress.Maximum, position);
            _status.Text = zedFile;
        }
    }
}
