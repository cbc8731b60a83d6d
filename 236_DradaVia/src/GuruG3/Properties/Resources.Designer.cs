namespace DradaVia.GuruG3.Properties
{
	/// <summary>
	/// The viewer's images (Resources.resx), read through a ResourceManager as the designer's resource
	/// class does.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCode()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("DradaVia.GuruG3.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap blackH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("blackH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap black_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("black_pen", resourceCulture); }
		}

		internal static System.Drawing.Bitmap blueH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("blueH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap blue_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("blue_pen", resourceCulture); }
		}

		internal static System.Drawing.Bitmap camera
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("camera", resourceCulture); }
		}

		internal static System.Drawing.Bitmap color_button_arrow
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("color_button_arrow", resourceCulture); }
		}

		internal static System.Drawing.Bitmap eraser_large
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("eraser_large", resourceCulture); }
		}

		internal static System.Drawing.Bitmap eraser_medium
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("eraser_medium", resourceCulture); }
		}

		internal static System.Drawing.Bitmap eraser_small
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("eraser_small", resourceCulture); }
		}

		internal static System.Drawing.Bitmap error
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error", resourceCulture); }
		}

		internal static System.Drawing.Bitmap greenH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("greenH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap green_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("green_pen", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pause
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_arrow
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_arrow", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_circle
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_circle", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_large
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_large", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_medium
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_medium", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_small
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_small", resourceCulture); }
		}

		internal static System.Drawing.Bitmap penTip_x
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("penTip_x", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pen_arrow
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pen_arrow", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pencil_large
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pencil_large", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pencil_medium
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pencil_medium", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pencil_o
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pencil_o", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pencil_small
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pencil_small", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pencil_x
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pencil_x", resourceCulture); }
		}

		internal static System.Drawing.Bitmap play
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("play", resourceCulture); }
		}

		internal static System.Drawing.Bitmap redH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("redH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap red_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("red_pen", resourceCulture); }
		}

		internal static System.Drawing.Bitmap redo
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("redo", resourceCulture); }
		}

		internal static System.Drawing.Bitmap rewind
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("rewind", resourceCulture); }
		}

		internal static System.Drawing.Bitmap type
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("type", resourceCulture); }
		}

		internal static System.Drawing.Bitmap undo
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("undo", resourceCulture); }
		}

		internal static System.Drawing.Bitmap whiteH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("whiteH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap white_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("white_pen", resourceCulture); }
		}

		internal static System.Drawing.Bitmap yellowH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("yellowH", resourceCulture); }
		}

		internal static System.Drawing.Bitmap yellow_pen
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("yellow_pen", resourceCulture); }
		}
	}
}
