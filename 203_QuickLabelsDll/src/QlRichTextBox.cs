using System.Drawing;
using System.Windows.Forms;

namespace QuickLabelsDll
{
    /// <summary>
    /// The label editor's rich text box: merge fields go in at the caret in their own font and colours.
    /// </summary>
    public class QlRichTextBox : RichTextBox
    {
        /// <summary>
        /// Replaces the selection with text in the given font and colours, leaving the caret after it.
        /// </summary>
        public void InsertText(string text, Font font, Color textColor, Color backColor)
        {
            int start = this.SelectionStart;
            this.SelectedText = text;
            this.Select(start, text.Length);
            this.SelectionFont = font;
            this.SelectionColor = textColor;
            this.SelectionBackColor = backColor;
            this.Select(start + text.Length, 0);
        }
    }
}
