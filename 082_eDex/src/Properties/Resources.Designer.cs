namespace eDex.Controls.Properties {
    
    /// <summary>The controls' images (Resources.resx; blank placeholders).</summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("eDex.Controls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap bookbutton {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bookbutton")));
            }
        }
    }
}
