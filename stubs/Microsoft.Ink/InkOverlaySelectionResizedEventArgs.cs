// Stand-in for Microsoft.Ink's selection-resized event data (the stand-in's selection is moved, not resized).
using System;
using System.Drawing;

namespace Microsoft.Ink
{
	public class InkOverlaySelectionResizedEventArgs : EventArgs
	{
		public InkOverlaySelectionResizedEventArgs(Rectangle oldSelectionBoundingRect)
		{
			OldSelectionBoundingRect = oldSelectionBoundingRect;
		}

		public Rectangle OldSelectionBoundingRect { get; }
	}
}
