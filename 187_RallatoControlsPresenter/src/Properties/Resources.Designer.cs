namespace Rallato.Controls.Presenter.Properties
{
	/// <summary>
	/// The presenter's messages and volume button images (Resources.resx), read through a
	/// ResourceManager as the designer's resource class does.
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
					resourceMan = new global::System.Resources.ResourceManager("Rallato.Controls.Presenter.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CreateNotAuthorized
		{
			get { return ResourceManager.GetString("CreateNotAuthorized", resourceCulture); }
		}

		internal static string PelneroDentalSystems
		{
			get { return ResourceManager.GetString("PelneroDentalSystems", resourceCulture); }
		}

		internal static string ErrPatIDCaseID
		{
			get { return ResourceManager.GetString("ErrPatIDCaseID", resourceCulture); }
		}

		internal static string InFragisticsBug
		{
			get { return ResourceManager.GetString("InFragisticsBug", resourceCulture); }
		}

		internal static string NoMediaContent
		{
			get { return ResourceManager.GetString("NoMediaContent", resourceCulture); }
		}

		internal static string NoSwitch3D
		{
			get { return ResourceManager.GetString("NoSwitch3D", resourceCulture); }
		}

		internal static string PrintSelectedCase
		{
			get { return ResourceManager.GetString("PrintSelectedCase", resourceCulture); }
		}

		internal static System.Drawing.Bitmap mute
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mute", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Unmute
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Unmute", resourceCulture); }
		}
	}
}
