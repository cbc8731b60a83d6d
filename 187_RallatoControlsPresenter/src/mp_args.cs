using System.Windows.Forms;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Click event arguments for MPK paragraph PointClick event.
	/// </summary>
	public class mp_args {
		/// <summary>
		/// The mouse button that was pressed.
		/// </summary>
		public int mouseButton;
		/// <summary>
		/// State of the shift key(s) when clicked.
		/// </summary>
		public int shiftState;
		/// <summary>
		/// Horizontal screen coordinate of the mouse's position.
		/// </summary>
		public int clickX;
		/// <summary>
		/// Vertical screen coordinate of the mouse's position.
		/// </summary>
		public int clickY;
	}
}
