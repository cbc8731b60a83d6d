namespace Automator.CDRConnector.Properties
{
    /// <summary>
    /// The connector's embedded resources (Properties/Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Automator.CDRConnector.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap CDR => (System.Drawing.Bitmap)ResourceManager.GetObject("CDR");
    }
}
