using System;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace Pelnero.BillingStatements.Properties
{

	[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
        internal Resources() { }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager { 
			get {
				if (Object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("Pelnero.BillingStatements.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture { 
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

        internal static System.Drawing.Bitmap emailPreviewOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("emailPreviewOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap emailPreviewOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("emailPreviewOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterAllGuarantorsOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterAllGuarantorsOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterAllGuarantorsOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterAllGuarantorsOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterGuarantorOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterGuarantorOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterGuarantorOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterGuarantorOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterSelectedDateOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterSelectedDateOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterSelectedDateOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterSelectedDateOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterSelectedMonthOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterSelectedMonthOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap filterSelectedMonthOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filterSelectedMonthOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap mailPreviewOff { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("mailPreviewOff", resourceCulture))); } }
        internal static System.Drawing.Bitmap mailPreviewOn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("mailPreviewOn", resourceCulture))); } }
        internal static System.Drawing.Bitmap Settings { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Settings", resourceCulture))); } }
        internal static System.Drawing.Bitmap Settings_error { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Settings_error", resourceCulture))); } }
        internal static System.Drawing.Bitmap Settings_warning { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Settings_warning", resourceCulture))); } }
    }
}
