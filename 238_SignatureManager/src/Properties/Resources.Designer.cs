namespace SignatureManager
{
    /// <summary>
    /// The Signature Manager's strings (Properties/Resources.resx): the list report's XSLT template and
    /// the page the window shows while the list loads.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("SignatureManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ListTemplate => ResourceManager.GetString("ListTemplate");

        internal static string ReportsLoaderHtml => ResourceManager.GetString("ReportsLoaderHtml");
    }
}
