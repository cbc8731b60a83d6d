namespace Automator.AttachmentProvider.Properties {
    /// <summary>
    ///   Strongly-typed access to the strings in Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Automator.AttachmentProvider.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string StringBoundsCleared => ResourceManager.GetString("StringBoundsCleared", resourceCulture);

        internal static string StringCommonPathError => ResourceManager.GetString("StringCommonPathError", resourceCulture);

        internal static string StringError => ResourceManager.GetString("StringError", resourceCulture);

        internal static string StringInformation => ResourceManager.GetString("StringInformation", resourceCulture);

        internal static string StringSmartImage => ResourceManager.GetString("StringSmartImage", resourceCulture);

        internal static string StringSmartImageVersion => ResourceManager.GetString("StringSmartImageVersion", resourceCulture);

        internal static string StringUDI => ResourceManager.GetString("StringUDI", resourceCulture);
    }
}
