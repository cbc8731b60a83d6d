using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.HelperForms
{
    /// <summary>
    /// A message box that asks the user to pick one of two choices (radio buttons) and press OK, or Cancel.
    /// ButtonSelected is 0 for the first choice, 1 for the second.
    /// </summary>
    public class RadioMessageBox : Form
    {
        private readonly PictureBox _icon = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
        private readonly Label _text = new Label { Location = new Point(56, 12), Size = new Size(380, 60) };
        private readonly RadioButton _radioOne = new RadioButton { Location = new Point(56, 80), Size = new Size(380, 22), Checked = true };
        private readonly RadioButton _radioTwo = new RadioButton { Location = new Point(56, 106), Size = new Size(380, 22) };
        private readonly Button _ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(280, 140) };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(362, 140) };
        private MessageBoxIcon _messageBoxIcon;

        public RadioMessageBox()
        {
            Text = "Pelnero Document Center";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(450, 175);
            AcceptButton = _ok;
            CancelButton = _cancel;
            Controls.AddRange(new Control[] { _icon, _text, _radioOne, _radioTwo, _ok, _cancel });
        }

        public string TextboxString { get { return _text.Text; } set { _text.Text = value; } }

        public string RadioOneString { get { return _radioOne.Text; } set { _radioOne.Text = value; } }

        public string RadioTwoString { get { return _radioTwo.Text; } set { _radioTwo.Text = value; } }

        public MessageBoxIcon MessageBoxIcon
        {
            get { return _messageBoxIcon; }
            set
            {
                _messageBoxIcon = value;
                switch (value)
                {
                    case MessageBoxIcon.Warning: _icon.Image = SystemIcons.Warning.ToBitmap(); break;
                    case MessageBoxIcon.Question: _icon.Image = SystemIcons.Question.ToBitmap(); break;
                    case MessageBoxIcon.Error: _icon.Image = SystemIcons.Error.ToBitmap(); break;
                    case MessageBoxIcon.Information: _icon.Image = SystemIcons.Information.ToBitmap(); break;
                    default: _icon.Image = null; break;
                }
            }
        }

        /// <summary>0: the first choice, 1: the second.</summary>
        public int ButtonSelected => _radioTwo.Checked ? 1 : 0;
    }
}
