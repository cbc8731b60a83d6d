// Stand-in for Microsoft.Ink's Strokes as a collection: the ink's own strokes, or a selection of them.
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Ink
{
	public partial class Strokes
	{
		public int Count
		{
			get { return _items.Count; }
		}

		public Stroke this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>Empties this collection; the strokes stay in their ink.</summary>
		public void Clear()
		{
			_items.Clear();
		}

		/// <summary>The bounds of all the strokes in ink space; empty when there are none.</summary>
		public Rectangle GetBoundingBox()
		{
			Rectangle box = Rectangle.Empty;
			foreach (Stroke stroke in _items)
				box = box.IsEmpty ? stroke.GetBoundingBox() : Rectangle.Union(box, stroke.GetBoundingBox());
			return box;
		}

		internal List<Stroke> Items
		{
			get { return _items; }
		}

		internal bool Remove(Stroke stroke)
		{
			return _items.Remove(stroke);
		}
	}
}
