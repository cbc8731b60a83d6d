// Stand-in for Microsoft.Ink's Renderer: the object transform (applied to ink before the view's
// scale), conversions between ink space and pixels, and drawing one stroke with its attributes
// (colour, transparency, width; a ball tip draws round ends, a rectangle tip square ones).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.Ink
{
	public partial class Renderer
	{
		private Matrix _objectTransform = new Matrix();

		public void GetObjectTransform(ref Matrix objectTransform)
		{
			objectTransform = _objectTransform.Clone();
		}

		public void SetObjectTransform(Matrix objectTransform)
		{
			_objectTransform = objectTransform == null ? new Matrix() : objectTransform.Clone();
		}

		public void InkSpaceToPixel(Graphics g, ref Point pt)
		{
			PointF p = ToPixel(g, pt);
			pt = Point.Round(p);
		}

		public void PixelToInkSpace(Graphics g, ref Point pt)
		{
			float fx = g.DpiX / HIMETRIC_PER_INCH * _scaleX;
			float fy = g.DpiY / HIMETRIC_PER_INCH * _scaleY;
			PointF[] p = { new PointF(pt.X / fx, pt.Y / fy) };
			using (Matrix inverse = _objectTransform.Clone())
			{
				if (inverse.IsInvertible)
				{
					inverse.Invert();
					inverse.TransformPoints(p);
				}
			}
			pt = Point.Round(p[0]);
		}

		private PointF ToPixel(Graphics g, Point ink)
		{
			PointF[] p = { ink };
			_objectTransform.TransformPoints(p);
			return new PointF(p[0].X * g.DpiX / HIMETRIC_PER_INCH * _scaleX, p[0].Y * g.DpiY / HIMETRIC_PER_INCH * _scaleY);
		}

		internal void DrawStroke(Graphics g, Stroke stroke)
		{
			Point[] ink = stroke.GetPoints();
			if (ink.Length == 0)
				return;
			DrawingAttributes da = stroke.DrawingAttributes;
			float width = Math.Max(1f, da.Width * g.DpiX / HIMETRIC_PER_INCH * _scaleX);
			Color color = Color.FromArgb(255 - da.Transparency, da.Color);
			PointF[] pts = new PointF[ink.Length];
			for (int i = 0; i < ink.Length; i++)
				pts[i] = ToPixel(g, ink[i]);
			bool ball = da.PenTip == PenTip.Ball;
			using (Brush brush = new SolidBrush(color))
			using (Pen pen = new Pen(color, width) { LineJoin = LineJoin.Round })
			{
				pen.StartCap = pen.EndCap = ball ? LineCap.Round : LineCap.Square;
				if (pts.Length == 1)
				{
					if (ball)
						g.FillEllipse(brush, pts[0].X - width / 2, pts[0].Y - width / 2, width, width);
					else
						g.FillRectangle(brush, pts[0].X - width / 2, pts[0].Y - width / 2, width, width);
				}
				else
					g.DrawLines(pen, pts);
			}
		}
	}
}
