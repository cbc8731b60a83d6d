using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    /// A text box that shows a grey hint (the cue text) while it is empty and not being edited; the
    /// hint is never part of Text.
    /// </summary>
    public class CueTextBox : TextBox
    {
        private readonly Label _cueLabel = new Label();

        public CueTextBox()
        {
            _cueLabel.ForeColor = SystemColors.GrayText;
            _cueLabel.BackColor = Color.Transparent;
            _cueLabel.Dock = DockStyle.Fill;
            _cueLabel.Click += (s, e) => Focus();
            Controls.Add(_cueLabel);
        }

        [Category("Appearance"), DefaultValue("")]
        public string CueText
        {
            get { return _cueLabel.Text; }
            set { _cueLabel.Text = value; UpdateCue(); }
        }

        private void UpdateCue()
        {
            _cueLabel.Visible = TextLength == 0 && !Focused && _cueLabel.Text.Length > 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateCue();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdateCue();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateCue();
        }
    }
}
