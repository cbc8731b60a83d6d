// Stand-in for Microsoft.Ink (Tablet PC ink), which no registry serves: the members that the suite
// calls. Strokes are kept in ink space (HIMETRIC, 0.01 mm) and drawn by Renderer with real GDI+.
// Load reads the stand-in's own plain stroke text, not the Ink Serialized Format of the real library:
// one stroke per line, points as "x,y" pairs in ink space separated by spaces, optionally led by the
// stroke's drawing attributes as one "#RRGGBB;transparency;width;height;tip" token (see Save).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Microsoft.Ink
{
	public partial class Ink
	{
		private readonly Strokes _strokes = new Strokes();

		public Strokes Strokes { get { return _strokes; } }

		/// <summary>
		/// Adds the strokes held in data (one stroke a line, "x,y" points in ink space).
		/// </summary>
		public void Load(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			string text = Encoding.UTF8.GetString(data);
			foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				List<Point> points = new List<Point>();
				DrawingAttributes attributes = null;
				foreach (string pair in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (pair[0] == '#')
					{
						attributes = DrawingAttributes.Parse(pair);
						continue;
					}
					string[] xy = pair.Split(',');
					int x, y;
					if (xy.Length != 2
						|| !int.TryParse(xy[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x)
						|| !int.TryParse(xy[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y))
						throw new ArgumentException("The ink data is not in the stand-in's stroke format.", "data");
					points.Add(new Point(x, y));
				}
				Stroke stroke = new Stroke(points.ToArray());
				if (attributes != null)
					stroke.DrawingAttributes = attributes;
				_strokes.Add(stroke);
			}
		}
	}

	public partial class Stroke
	{
		private readonly Point[] _points;

		internal Stroke(Point[] points) { _points = points; }

		internal Point[] GetPoints() { return (Point[])_points.Clone(); }
	}

	public partial class Strokes : IEnumerable
	{
		private readonly List<Stroke> _items = new List<Stroke>();

		internal void Add(Stroke stroke) { _items.Add(stroke); }

		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
	}
}
