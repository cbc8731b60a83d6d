namespace SignatureManager.Entities.Properties
{
    /// <summary>
    ///   A strongly-typed resource class for the clinical note queries in Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("SignatureManager.Entities.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///   The clinical notes of the appointments from #DATEFROM# to #DATETO#, by their provider.
        /// </summary>
        internal static string GetClinicalNoteInfo
        {
            get { return ResourceManager.GetString("GetClinicalNoteInfo", Culture); }
        }

        /// <summary>
        ///   The same rows for the appointments' additional provider, joined to the first query.
        /// </summary>
        internal static string GetClinicalNoteInfoForAdditionalProvider
        {
            get { return ResourceManager.GetString("GetClinicalNoteInfoForAdditionalProvider", Culture); }
        }
    }
}
