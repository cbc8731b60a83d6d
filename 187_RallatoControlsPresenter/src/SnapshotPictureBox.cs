using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Presenter {
	/// <summary>
	/// Displays a picture.  This picture box has the ability to keep its aspect ratio for
	/// any image set in its Picture property.  This means that the image won't be distorted.
	/// </summary>
	public class SnapshotPictureBox : PictureBox {
		/// <summary>
		/// Keeps the unscaled source so each resize scales from the original, not from an already
		/// shrunk copy.
		/// </summary>
		private Image m_Picture;

		/// <summary>
		/// The scaled copy made by this control and currently shown, or null when none is shown.
		/// </summary>
		private Image m_Scaled;

		/// <summary>
		/// Initializes a new instance of the SnapshotPictureBox class.
		/// </summary>
		public SnapshotPictureBox () {}

		/// <summary>
		/// Gets or sets the image that this SnapshotPictureBox should display.  The image is
		/// scaled to fit without distorting the aspect ratio.
		/// </summary>
		public Image Picture {
			get{ return m_Picture; }
			set {
				m_Picture = value;
				Image oldScaled = m_Scaled;
				Image = ScaleToFit(m_Picture);
				m_Scaled = Image != m_Picture ? Image : null;
				if (oldScaled != null && oldScaled != Image && oldScaled != m_Picture) oldScaled.Dispose();
			}
		}

		/// <summary>
		/// Redraws the image in the background.  This is used to retain the proper aspect
		/// ratio as the user is resizing the picture box.
		/// </summary>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		protected override void OnSizeChanged(EventArgs e) {
			// Rescales before the base raises SizeChanged, so handlers already see the fitted
			// image.
			Image oldScaled = m_Scaled;
			Image = ScaleToFit(m_Picture);
			m_Scaled = Image != m_Picture ? Image : null;
			if (oldScaled != null && oldScaled != Image && oldScaled != m_Picture) oldScaled.Dispose();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Sizes the specified image to fit in the control without distorting the aspect ratio.
		/// </summary>
		/// <param name="image">The image to scale.</param>
		/// <returns>The image sized appropriately.</returns>
		private Image ScaleToFit(Image image) {
			if (image != null && image.Width > 0 && image.Height > 0) {
				float scaleWidth =  (float) Width / (float) image.Width;
				float scaleHeight = (float) Height / (float) image.Height;
				// Only shrinks. An image that already fits is shown at its own size and never
				// enlarged.
				if (scaleWidth < 1 || scaleHeight <1) {
					Size newSize = new Size();
					// The smaller ratio fits both sides. For example, 800x600 in a 400x400 box
					// gives ratios 0.5 and 0.667, so 0.5 is used and the result is 400x300.
					if (scaleWidth < scaleHeight) {
						// Each side is kept at least 1 pixel, because a Bitmap cannot have a zero
						// size.
						newSize.Width   = Math.Max(1, (int) (image.Width * scaleWidth));
						newSize.Height  = Math.Max(1, (int) (image.Height * scaleWidth));
					} else {
						newSize.Width   = Math.Max(1, (int) (image.Width * scaleHeight));
						newSize.Height  = Math.Max(1, (int) (image.Height * scaleHeight));
					}
					return new Bitmap(image, newSize);
				}
			}
			// A null image, or one with a zero side, is returned unchanged.
			return image;
		}
	}
}
