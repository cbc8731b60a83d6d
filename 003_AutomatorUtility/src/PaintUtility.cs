/*
 * Helpers for GDI+ drawing. They set high-quality rendering, compute a uniform scale that fits a
 * bitmap inside a rectangle, draw the bitmap centred at that scale, and draw text centred in a
 * control.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Automator.Utility
{
    public static class PaintUtility
    {
        public static void SetHighQualityPaint(Graphics g)
        {
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        // http://stackoverflow.com/questions/17208503/fitting-an-image-to-a-rectangle-with-maintaining-height-width-ratio
        public static float CalculateZoomToFitRatio(Size bitmapSize, SizeF destSize)
        {
            // Takes the width-based scale if the scaled height still fits, otherwise the
            // height-based one. A 400x200 bitmap in 100x100 gives 0.25 (height 50). A 200x400
            // bitmap gives 100/400, also 0.25.
            return (destSize.Width / bitmapSize.Width * bitmapSize.Height <= destSize.Height)
                ? (destSize.Width / bitmapSize.Width)
                : (destSize.Height / bitmapSize.Height);
        }

        public static void DrawBitmapInsideRectangle(Graphics g, Bitmap bitmap, RectangleF rectangle, bool allowUpsizing)
        {
            var source = new RectangleF(0.0f, 0.0f, bitmap.Width, bitmap.Height);
            var dest = rectangle;
            var ratio = CalculateZoomToFitRatio(bitmap.Size, dest.Size);
            // Without upsizing, a 50x50 bitmap in a 200x200 rectangle keeps ratio 1 and is drawn
            // at offset (75,75).
            if (!allowUpsizing && ratio > 1) ratio = 1.0f;
            // The scaled size is centred on both axes. The axis that fits exactly gets zero
            // offset.
            dest = new RectangleF(dest.X + (dest.Width - bitmap.Width * ratio) / 2.0f,
                dest.Y + (dest.Height - bitmap.Height * ratio) / 2.0f, bitmap.Width * ratio, bitmap.Height * ratio);
            g.DrawImage(bitmap, dest, source, GraphicsUnit.Pixel);
        }

        public static void DrawBitmapInsideRectangle(Graphics g, Bitmap landscape, Bitmap portrait, RectangleF rectangle)
        {
            // A square rectangle counts as landscape.
            bool isLandcape = rectangle.Width >= rectangle.Height;
            DrawBitmapInsideRectangle(g, isLandcape ? landscape : portrait, rectangle, false);
        }

        public static void DrawTextInsideControl(Graphics g, Control control, string str)
        {
            // The text is drawn in white and centred from its measured size. If the text is larger
            // than the client area, the offsets turn negative and it is clipped on both sides.
            var size = g.MeasureString(str, control.Font);
            g.DrawString(
                str,
                control.Font,
                Brushes.White,
                (control.ClientRectangle.Width - size.Width) / 2,
                (control.ClientRectangle.Height - size.Height) / 2);
        }
    }
}
