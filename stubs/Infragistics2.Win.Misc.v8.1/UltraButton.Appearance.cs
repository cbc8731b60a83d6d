// Stand-in for Infragistics' UltraButton (continued): its Appearance, whose image (an Image) is drawn
// centred at ImageSize over the plain button; the focus rectangle and outline switches are kept as set.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public partial class UltraButton
	{
		private Infragistics.Win.Appearance appearance;

		public Infragistics.Win.Appearance Appearance
		{
			get { return appearance ?? (appearance = new Infragistics.Win.Appearance()); }
			set { appearance = value; Invalidate(); }
		}

		public Size ImageSize { get; set; } = new Size(16, 16);

		public bool ShowFocusRect { get; set; } = true;

		public bool ShowOutline { get; set; } = true;

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			Image image = appearance != null ? appearance.Image as Image : null;
			if (image == null)
				return;
			Rectangle r = new Rectangle((Width - ImageSize.Width) / 2, (Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
			pevent.Graphics.DrawImage(image, r);
		}
	}
}
