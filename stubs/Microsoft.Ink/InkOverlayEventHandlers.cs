// Stand-in for the event handler types of Microsoft.Ink's InkOverlay.
using System;

namespace Microsoft.Ink
{
	public delegate void InkOverlaySelectionChangedEventHandler(object sender, EventArgs e);
	public delegate void InkOverlaySelectionMovedEventHandler(object sender, InkOverlaySelectionMovedEventArgs e);
	public delegate void InkOverlaySelectionResizedEventHandler(object sender, InkOverlaySelectionResizedEventArgs e);
	public delegate void InkOverlayStrokesDeletedEventHandler(object sender, EventArgs e);
	public delegate void InkCollectorMouseDownEventHandler(object sender, CancelMouseEventArgs e);
	public delegate void InkCollectorMouseMoveEventHandler(object sender, CancelMouseEventArgs e);
	public delegate void InkCollectorMouseUpEventHandler(object sender, CancelMouseEventArgs e);
	public delegate void InkCollectorCursorInRangeEventHandler(object sender, InkCollectorCursorInRangeEventArgs e);
}
