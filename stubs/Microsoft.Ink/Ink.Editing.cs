// Stand-in for Microsoft.Ink's Ink: saving, deleting strokes and making stroke collections (a
// selection). Save writes the stand-in's stroke text that Load reads, whatever format is asked for.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Microsoft.Ink
{
	public partial class Ink
	{
		public byte[] Save(PersistenceFormat format)
		{
			var text = new StringBuilder();
			foreach (Stroke stroke in _strokes)
			{
				text.Append(stroke.DrawingAttributes.ToToken());
				foreach (Point p in stroke.GetPoints())
					text.Append(' ').Append(p.X.ToString(CultureInfo.InvariantCulture)).Append(',').Append(p.Y.ToString(CultureInfo.InvariantCulture));
				text.Append('\n');
			}
			return Encoding.UTF8.GetBytes(text.ToString());
		}

		/// <summary>An empty collection of this ink's strokes (for a selection).</summary>
		public Strokes CreateStrokes()
		{
			return new Strokes();
		}

		public void DeleteStrokes(Strokes strokes)
		{
			foreach (Stroke stroke in new List<Stroke>(strokes.Items))
				_strokes.Remove(stroke);
		}

		public void DeleteStrokes()
		{
			_strokes.Clear();
		}

		internal Stroke AddStroke(Point[] points, DrawingAttributes attributes)
		{
			Stroke stroke = new Stroke(points) { DrawingAttributes = attributes };
			_strokes.Add(stroke);
			return stroke;
		}
	}
}
