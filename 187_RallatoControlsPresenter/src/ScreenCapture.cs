using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Saves a picture of a window (a control of this program, found by its handle) to a file, as
	/// the Snapshots pane's capture does.
	/// </summary>
	public class ScreenCapture
	{
		/// <summary>Nothing is written for a handle that is not one of this program's controls.</summary>
		public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format)
		{
			Control control = Control.FromHandle(handle);
			if (control == null || control.Width <= 0 || control.Height <= 0)
				return;
			using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
				bitmap.Save(filename, format);
			}
		}
	}
}
