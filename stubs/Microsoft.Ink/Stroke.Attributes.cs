// Stand-in for Microsoft.Ink's Stroke: its drawing attributes, its bounds, and moving it.
using System.Drawing;

namespace Microsoft.Ink
{
	public partial class Stroke
	{
		private DrawingAttributes _drawingAttributes = new DrawingAttributes();

		public DrawingAttributes DrawingAttributes
		{
			get { return _drawingAttributes; }
			set { _drawingAttributes = value ?? new DrawingAttributes(); }
		}

		/// <summary>The bounds of the points, widened by the pen, in ink space.</summary>
		public Rectangle GetBoundingBox()
		{
			if (_points.Length == 0)
				return Rectangle.Empty;
			int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
			foreach (Point p in _points)
			{
				if (p.X < minX) minX = p.X;
				if (p.Y < minY) minY = p.Y;
				if (p.X > maxX) maxX = p.X;
				if (p.Y > maxY) maxY = p.Y;
			}
			int halfW = (int)(_drawingAttributes.Width / 2), halfH = (int)(_drawingAttributes.Height / 2);
			return Rectangle.FromLTRB(minX - halfW, minY - halfH, maxX + halfW + 1, maxY + halfH + 1);
		}

		public void Move(float offsetX, float offsetY)
		{
			for (int i = 0; i < _points.Length; i++)
				_points[i] = new Point(_points[i].X + (int)offsetX, _points[i].Y + (int)offsetY);
		}
	}
}
