using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Misc
{
	///-----------------------------------------------------------|<summary>
	/// RallatoErrorProvider is exactly like the .NET ErrorProvider, but
	/// designer behavior is better managed.
	///</summary>-----------------------------------------------------------
	public partial class RallatoErrorProvider : ErrorProvider
	{
        /// <summary>
        /// All constructors call InitializeComponent so the fixed blink style and icon apply
        /// however the provider is created.
        /// </summary>
        public RallatoErrorProvider(System.ComponentModel.IContainer container): base(container)
        {			
			InitializeComponent();
        }

		public RallatoErrorProvider(ContainerControl parentControl): base(parentControl)
		{			
            InitializeComponent();
        }
		
		#region Description Properties
		
		/// <summary>
        /// This property is hidden because any changes to it at design
        /// time does not persist to the actual .Designer.cs class.
        /// To get around the hiding, we made a new Property that shadows
        /// the old one. This property is included in the constructor when
        /// InitializeComponent() is called.
		/// </summary>
		private new ErrorBlinkStyle BlinkStyle
		{
			get {return base.BlinkStyle;}
			set {base.BlinkStyle = value;}
		}
		
		/// <summary>
		/// Hidden because changes at design-time don't persist
		/// </summary>
		private new System.Drawing.Icon Icon
		{
			get {return base.Icon;}
			set {base.Icon = value;}
		}		
		#endregion
        public RallatoErrorProvider()
        {			
			InitializeComponent();
        }
	}
}
