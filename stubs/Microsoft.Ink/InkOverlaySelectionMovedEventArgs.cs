// Stand-in for Microsoft.Ink's selection-moved event data: where the selection was, in ink space.
using System;
using System.Drawing;

namespace Microsoft.Ink
{
	public class InkOverlaySelectionMovedEventArgs : EventArgs
	{
		public InkOverlaySelectionMovedEventArgs(Rectangle oldSelectionBoundingRect)
		{
			OldSelectionBoundingRect = oldSelectionBoundingRect;
		}

		public Rectangle OldSelectionBoundingRect { get; }
	}
}
