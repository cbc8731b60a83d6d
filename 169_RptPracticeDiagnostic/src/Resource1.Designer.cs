namespace RptPracticeDiagnostic
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new System.Resources.ResourceManager("RptPracticeDiagnostic.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Image1
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image2
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image3
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image3", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image4
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image4", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image5
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image5", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image6
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image6", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image7
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image7", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image8
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image8", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image9
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image9", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Image10
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Image10", resourceCulture))); }
        }
    }
}
