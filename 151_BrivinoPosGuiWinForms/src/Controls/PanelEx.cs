/*
 * Panel whose background turns pink when validation highlighting is on and its content is flagged
 * invalid, and transparent otherwise; each flag recomputes the color only when its value actually
 * changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brivino.Pos.Gui.WinForms.Controls
{
    public class PanelEx : Panel
    {
        private bool showValidationHighlight;
        private bool contentIsValid;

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

        public bool ContentIsValid
        {
            get
            {
                return contentIsValid;
            }
            set
            {
                if (contentIsValid != value)
                {
                    contentIsValid = value;
                    SetBackgroundColor();
                }
            }
        }

        private void SetBackgroundColor()
        {
            BackColor = DetermineDesiredBackgroundColor();
        }

        private Color DetermineDesiredBackgroundColor()
        {
            // The color is set only from the setters, so until a flag first changes, the panel
            // keeps whatever BackColor it already had.
            if (ShowValidationHighlight && !ContentIsValid)
                return Color.Pink;

            return Color.Transparent;
        }
    }
}
