// Stand-in for Microsoft.Ink's Renderer: draws strokes onto a GDI+ surface. Ink space is HIMETRIC
// (2540 units an inch), moved by the object transform, turned into pixels at the surface's
// resolution, then scaled by Scale; each stroke with its own drawing attributes.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.Ink
{
	public partial class Renderer
	{
		private const float HIMETRIC_PER_INCH = 2540f;

		private float _scaleX = 1f;
		private float _scaleY = 1f;

		public void Scale(float scaleX, float scaleY)
		{
			_scaleX *= scaleX;
			_scaleY *= scaleY;
		}

		public void Draw(Graphics g, Strokes strokes)
		{
			if (strokes == null)
				return;
			SmoothingMode oldMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (Stroke stroke in strokes)
				DrawStroke(g, stroke);
			g.SmoothingMode = oldMode;
		}
	}
}
