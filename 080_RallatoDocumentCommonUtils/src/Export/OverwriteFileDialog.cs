using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.Export
{
    /// <summary>
    /// Asks what to do with an export whose file exists already: overwrite it, keep both (the new file gets a
    /// unique name), leave the existing file, skip the rest, or cancel; optionally for all the files that follow.
    /// </summary>
    public class OverwriteFileDialog : Form
    {
        private readonly PictureBox _thumbnail = new PictureBox { Location = new Point(12, 12), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly CheckBox _applyForAll = new CheckBox { Text = "Do this for all the files that follow", Location = new Point(88, 60), AutoSize = true };

        public OverwriteFileDialog(string fileName)
        {
            Text = "File Exists";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ControlBox = false;
            ClientSize = new Size(440, 125);
            var label = new Label { Text = "The file \"" + Path.GetFileName(fileName) + "\" exists already in\n" + Path.GetDirectoryName(fileName), Location = new Point(88, 12), Size = new Size(340, 40) };
            Controls.AddRange(new Control[] { _thumbnail, label, _applyForAll });
            AddChoice("Overwrite", OverwriteFileAction.Overwrite, 12);
            AddChoice("Keep Both", OverwriteFileAction.KeepBoth, 98);
            AddChoice("Leave", OverwriteFileAction.Leave, 184);
            AddChoice("Skip All", OverwriteFileAction.Skip, 270);
            AddChoice("Cancel", OverwriteFileAction.Cancel, 356);
            UserChoice = OverwriteFileAction.Cancel;
        }

        private void AddChoice(string text, OverwriteFileAction action, int x)
        {
            var button = new Button { Text = text, Location = new Point(x, 90), Size = new Size(75, 23) };
            button.Click += (s, e) => { UserChoice = action; DialogResult = DialogResult.OK; };
            Controls.Add(button);
        }

        public Image FileThumbnail
        {
            get { return _thumbnail.Image; }
            set { _thumbnail.Image = value; }
        }

        public OverwriteFileAction UserChoice { get; private set; }

        public bool ApplyForAll => _applyForAll.Checked;
    }
}
