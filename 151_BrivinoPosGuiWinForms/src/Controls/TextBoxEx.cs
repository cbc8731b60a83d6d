/*
 * TextBox whose background follows three inputs: read-only mode, a highlight switch and a
 * text-valid flag. A change to either flag or to ReadOnly recomputes the color through
 * DetermineDesiredBackgroundColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivino.Pos.Gui.WinForms.Controls
{
    public class TextBoxEx : TextBox
    {
        private bool showValidationHighlight;
        private bool textIsValid;

        public bool ShowValidationHighlight
        {
            get
            {
                return showValidationHighlight;
            }
            set
            {
                if (showValidationHighlight != value)
                {
                    showValidationHighlight = value;
                    SetBackgroundColor();
                }
            }
        }

        public bool TextIsValid
        {
            get
            {
                return textIsValid;
            }
            set
            {
                if (textIsValid != value)
                {
                    textIsValid = value;
                    SetBackgroundColor();
                }
            }
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);

            SetBackgroundColor();
        }

        private void SetBackgroundColor()
        {
            BackColor = DetermineDesiredBackgroundColor();
        }

        private Color DetermineDesiredBackgroundColor()
        {
            // ReadOnly is checked first, so a read-only box stays control gray even when
            // highlighting is on and the text is invalid; pink appears only for an editable box
            // with both conditions met.
            if (ReadOnly)
                return SystemColors.Control;

            if (ShowValidationHighlight && !TextIsValid)
                return Color.Pink;

            return SystemColors.Window;
        }
    }
}
