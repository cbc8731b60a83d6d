namespace ReportManager.PAImportUtility.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ReportManager.PAImportUtility.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Title => ResourceManager.GetString("Title", resourceCulture);

        internal static string AlreadyRunning => ResourceManager.GetString("AlreadyRunning", resourceCulture);

        internal static string CancelMessage => ResourceManager.GetString("CancelMessage", resourceCulture);

        internal static string PreviousCanceledMessage => ResourceManager.GetString("PreviousCanceledMessage", resourceCulture);

        internal static string PreviousFailedMessage => ResourceManager.GetString("PreviousFailedMessage", resourceCulture);
    }
}
