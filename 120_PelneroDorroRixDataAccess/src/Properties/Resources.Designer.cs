namespace Pelnero.DorroRix.DataAccess.Properties {
    /// <summary>
    ///   The merchant buttons' images (blank placeholders: the originals are not in the tree).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Pelnero.DorroRix.DataAccess.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap moneris {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("moneris");
            }
        }
    }
}
