using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuickLabelsDll
{
    /// <summary>
    /// A rich text box that prints its own text onto a page, a page at a time: Print draws the
    /// characters from charFrom on within the page's margins, a line at a time in each line's font
    /// and colour, and answers the index of the first character that did not fit (charTo when all did).
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            Rectangle bounds = e.MarginBounds;
            float y = bounds.Top;
            int pos = charFrom;
            string text = this.Text;
            charTo = Math.Min(charTo, text.Length);

            while (pos < charTo)
            {
                int end = text.IndexOf('\n', pos);
                if (end < 0 || end > charTo)
                {
                    end = charTo;
                }

                this.Select(pos, Math.Max(1, end - pos));
                Font font = this.SelectionFont ?? this.Font;
                Color color = this.SelectionColor;
                string line = text.Substring(pos, end - pos).TrimEnd('\r');
                float height = font.GetHeight(e.Graphics);
                if (y + height > bounds.Bottom && y > bounds.Top)
                {
                    break;
                }

                using (Brush brush = new SolidBrush(color.IsEmpty ? this.ForeColor : color))
                {
                    e.Graphics.DrawString(line, font, brush, bounds.Left, y);
                }
                y += height;
                pos = end < charTo ? end + 1 : end;
            }

            this.Select(0, 0);
            return pos;
        }
    }
}
