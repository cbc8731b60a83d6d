// Stand-in for Infragistics' UltraPictureBox: the framework's PictureBox; its Appearance's back colours
// paint the background, and ScaleImage/MaintainAspectRatio choose how the image is fitted.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraPictureBox : PictureBox
	{
		private ScaleImage scaleImage;
		private bool maintainAspectRatio = true;

		public Appearance Appearance { get; } = new Appearance();

		public Color BorderShadowColor { get; set; }

		public bool MaintainAspectRatio
		{
			get { return maintainAspectRatio; }
			set { maintainAspectRatio = value; UpdateSizeMode(); }
		}

		public ScaleImage ScaleImage
		{
			get { return scaleImage; }
			set { scaleImage = value; UpdateSizeMode(); }
		}

		/// <summary>The image shown (an Image; other values show none).</summary>
		public new object Image
		{
			get { return base.Image; }
			set { base.Image = value as Image; UpdateSizeMode(); }
		}

		private void UpdateSizeMode()
		{
			Image img = base.Image;
			bool scale = scaleImage == ScaleImage.Always ||
				(scaleImage == ScaleImage.OnlyWhenNeeded && img != null && (img.Width > ClientSize.Width || img.Height > ClientSize.Height));
			SizeMode = !scale ? PictureBoxSizeMode.CenterImage : (maintainAspectRatio ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.StretchImage);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Color top = Appearance.BackColor.IsEmpty ? BackColor : Appearance.BackColor;
			Color bottom = Appearance.BackColor2.IsEmpty ? top : Appearance.BackColor2;
			if (Appearance.BackGradientStyle == GradientStyle.Vertical && ClientRectangle.Height > 0)
			{
				using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, top, bottom, 90f))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			else
			{
				using (var brush = new SolidBrush(top))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			}
		}
	}
}
