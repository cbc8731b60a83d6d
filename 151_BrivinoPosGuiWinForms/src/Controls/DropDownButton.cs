/*
 * Button that, once a ContextMenuStrip is assigned to Menu, left-aligns its text and paints a
 * small downward triangle near its right edge on top of the normal button paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivino.Pos.Gui.WinForms.Controls
{
    public class DropDownButton
        : System.Windows.Forms.Button
    {
        /// <summary>
        /// Gets or sets the drop down menu
        /// </summary>
        [
        DefaultValue((string)null)
        ]
        public ContextMenuStrip Menu { get; set; }


        /// <summary>
        /// Draw the drop down arrow
        /// </summary>
        /// <param name="pevent">The paint event info</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (Menu != null)
            {
                TextAlign = ContentAlignment.MiddleLeft;
                // For a client area 100 pixels wide and 30 high, i is 86 and j is 14, so the
                // triangle's corners are (86,14), (93,14) and (89,18).
                int i = ClientRectangle.Width - 14;
                int j = ClientRectangle.Height / 2 - 1;

                var brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
                var point = new Point[]{
                    new Point(i, j),
                    new Point(i + 7, j),
                    new Point(i + 3, j + 4)
                };

                pevent.Graphics.FillPolygon(brush, point);
            }
        }
    }
}
