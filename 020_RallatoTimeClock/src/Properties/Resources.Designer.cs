namespace Rallato.TimeClock.Properties
{
	/// <summary>
	/// The time clock's icon and note images (Resources.resx), read through a ResourceManager as the
	/// designer's resource class does.
	/// </summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Rallato.TimeClock.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static System.Drawing.Icon TimeClock
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("TimeClock"); }
		}

		internal static System.Drawing.Bitmap UserMod_Note_PNG
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("UserMod_Note_PNG"); }
		}

		internal static System.Drawing.Bitmap G5_TimeClock_UserNote_12
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G5_TimeClock_UserNote_12"); }
		}

		internal static System.Drawing.Bitmap G5_TimeClock_NoNote_12
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G5_TimeClock_NoNote_12"); }
		}
	}
}
