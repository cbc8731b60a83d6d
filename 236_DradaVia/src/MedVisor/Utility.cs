using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DradaVia.MedVisor
{
	/// <summary>Image and shape helpers of the viewer.</summary>
	internal static class Utility
	{
		/// <summary>Largest width or height that the viewer draws and marks up; larger images are scaled down.</summary>
		public const int MaxImageSide = 2048;

		/// <summary>
		/// A new opaque 32-bit copy of the image (transparent parts laid on black, as the viewer's background),
		/// scaled down to fit MaxImageSide. The caller's image is left as it is.
		/// </summary>
		public static Image FlattenAndResizeImage(Image img)
		{
			if (img == null)
				throw new ArgumentNullException("img");
			float scale = Math.Min(1f, (float)MaxImageSide / Math.Max(img.Width, img.Height));
			int w = Math.Max(1, (int)(img.Width * scale)), h = Math.Max(1, (int)(img.Height * scale));
			Bitmap flat = new Bitmap(w, h, PixelFormat.Format32bppRgb);
			using (Graphics g = Graphics.FromImage(flat))
			{
				g.Clear(Color.Black);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(img, 0, 0, w, h);
			}
			return flat;
		}

		/// <summary>Adds a rectangle with corners of the given radius, inset by the given amount, to the path.</summary>
		public static void AddRoundedRect(GraphicsPath gp, Rectangle rect, float radius, float inset)
		{
			RectangleF r = rect;
			r.Inflate(-inset, -inset);
			float d = Math.Min(2 * radius, Math.Min(r.Width, r.Height));
			if (d <= 0)
			{
				gp.AddRectangle(r);
				return;
			}
			gp.AddArc(r.X, r.Y, d, d, 180, 90);
			gp.AddArc(r.Right - d, r.Y, d, d, 270, 90);
			gp.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
			gp.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
			gp.CloseFigure();
		}
	}

	/// <summary>The viewer's shared drawing objects. They belong to this class: callers don't dispose them.</summary>
	internal static class MedVisorGraphics
	{
		public static readonly Pen BorderPen = new Pen(Color.FromArgb(102, 102, 102), 1f);
	}

	/// <summary>The colours of the viewer's drop-down menus.</summary>
	internal class MedvisorInterfaceColors : ProfessionalColorTable
	{
		public override Color ToolStripDropDownBackground { get { return Color.FromArgb(228, 233, 240); } }
		public override Color MenuBorder { get { return Color.FromArgb(102, 102, 102); } }
		public override Color ButtonSelectedHighlight { get { return Color.FromArgb(190, 205, 225); } }
		public override Color ButtonCheckedHighlight { get { return Color.FromArgb(160, 180, 210); } }
		public override Color ButtonCheckedGradientBegin { get { return Color.FromArgb(160, 180, 210); } }
		public override Color ButtonCheckedGradientEnd { get { return Color.FromArgb(160, 180, 210); } }
		public override Color ButtonSelectedGradientBegin { get { return Color.FromArgb(190, 205, 225); } }
		public override Color ButtonSelectedGradientEnd { get { return Color.FromArgb(190, 205, 225); } }
	}

	/// <summary>Draws the viewer's drop-down menus in MedvisorInterfaceColors.</summary>
	internal class MedvisorToolStripRenderer : ToolStripProfessionalRenderer
	{
		public MedvisorToolStripRenderer(MedvisorInterfaceColors colors) : base(colors)
		{
			RoundedEdges = true;
		}
	}
}
