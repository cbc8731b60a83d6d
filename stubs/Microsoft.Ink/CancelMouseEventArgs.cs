// Stand-in for Microsoft.Ink's mouse event data of an ink collector: a mouse event that a handler may cancel.
using System.Windows.Forms;

namespace Microsoft.Ink
{
	public class CancelMouseEventArgs : MouseEventArgs
	{
		public CancelMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta, bool cancel)
			: base(button, clicks, x, y, delta)
		{
			Cancel = cancel;
		}

		public bool Cancel { get; set; }
	}
}
