namespace eServicesRegistrationWizard.Properties {
    /// <summary>
    /// The wizard's images (background, the cheque that shows where the routing number is), from Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("eServicesRegistrationWizard.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap background {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("background"); }
        }

        internal static global::System.Drawing.Bitmap CheckRoutingNumber {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CheckRoutingNumber"); }
        }
    }
}
