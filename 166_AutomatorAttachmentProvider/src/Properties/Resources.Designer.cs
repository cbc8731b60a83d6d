namespace Automator.AttachmentProvider.Properties {
    /// <summary>
    ///   Strongly-typed access to the strings in Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Automator.AttachmentProvider.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string StringBoundsCleared => ResourceManager.GetString("StringBoundsCleared");

        internal static string StringCommonPathError => ResourceManager.GetString("StringCommonPathError");

        internal static string StringError => ResourceManager.GetString("StringError");

        internal static string StringInformation => ResourceManager.GetString("StringInformation");

        internal static string StringSmartImage => ResourceManager.GetString("StringSmartImage");

        internal static string StringSmartImageVersion => ResourceManager.GetString("StringSmartImageVersion");

        internal static string StringUDI => ResourceManager.GetString("StringUDI");
    }
}
