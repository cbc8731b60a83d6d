// Stand-in for Microsoft.Ink's cursor-in-range event data: the pen (here the mouse) came over the
// ink; NewCursor is true the first time.
using System;

namespace Microsoft.Ink
{
	public class InkCollectorCursorInRangeEventArgs : EventArgs
	{
		public InkCollectorCursorInRangeEventArgs(bool newCursor)
		{
			NewCursor = newCursor;
		}

		public bool NewCursor { get; }
	}
}
