using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;

namespace ExtendedListBoxControl
{
    /// <summary>
    /// One row of the directory list: collapsed, the entry's name on its category's colour with
    /// the category's small icon; expanded (the current row), also its large icon, phones and
    /// address.
    /// </summary>
    public class ExtendedListBoxItem
    {
        public static ImageList LargeImageList { get; set; }
        public static ImageList SmallImageList { get; set; }

        public ExtendedListBoxItem(IRoloListDisplayable value)
        {
            DataValue = value;
        }

        public IRoloListDisplayable DataValue { get; }

        public int MinSize => 20;

        public int MaxSize => 20 + 16 * (LineCount() - 1) + 8;

        private int LineCount()
        {
            int lines = 1 + (DataValue.PhoneNumbers?.Count ?? 0);
            if (DataValue.Address != null)
                lines += 2;
            return System.Math.Max(lines, 4);
        }

        public void DrawCollapsed(DrawItemEventArgs e)
        {
            DrawBack(e);
            int x = e.Bounds.X + 2;
            Image small = Icon(SmallImageList);
            if (small != null)
            {
                e.Graphics.DrawImage(small, x, e.Bounds.Y + 2, 16, 16);
                x += 18;
            }
            TextRenderer.DrawText(e.Graphics, DataValue.Name, e.Font, new Point(x, e.Bounds.Y + 3), TextColor(e));
        }

        public void DrawExpanded(DrawItemEventArgs e)
        {
            DrawBack(e);
            int x = e.Bounds.X + 4;
            Image large = Icon(LargeImageList);
            if (large != null)
            {
                e.Graphics.DrawImage(large, x, e.Bounds.Y + 4, 48, 48);
                x += 52;
            }
            int y = e.Bounds.Y + 3;
            using (Font bold = new Font(e.Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, DataValue.Name, bold, new Point(x, y), TextColor(e));
            if (DataValue.Address != null)
            {
                y += 16;
                TextRenderer.DrawText(e.Graphics, DataValue.Address.Street1, e.Font, new Point(x, y), TextColor(e));
                y += 16;
                TextRenderer.DrawText(e.Graphics, DataValue.Address.CityStateZip(), e.Font, new Point(x, y), TextColor(e));
            }
            if (DataValue.PhoneNumbers != null)
            {
                foreach (IPhoneDisplayable phone in DataValue.PhoneNumbers)
                {
                    y += 16;
                    TextRenderer.DrawText(e.Graphics, phone.PhoneType + ": " + phone.Number, e.Font, new Point(x, y), TextColor(e));
                }
            }
        }

        private Image Icon(ImageList list)
        {
            int index = DataValue.CType?.ImageIndex ?? -1;
            return list != null && index >= 0 && index < list.Images.Count ? list.Images[index] : null;
        }

        private void DrawBack(DrawItemEventArgs e)
        {
            Color back = (e.State & DrawItemState.Selected) != 0 ? SystemColors.Highlight
                : DataValue.CType != null && DataValue.CType.Color.A != 0 ? DataValue.CType.Color : e.BackColor;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            e.Graphics.DrawLine(SystemPens.ControlLight, e.Bounds.Left, e.Bounds.Bottom - 1, e.Bounds.Right, e.Bounds.Bottom - 1);
        }

        private static Color TextColor(DrawItemEventArgs e)
        {
            return (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : SystemColors.WindowText;
        }
    }
}
