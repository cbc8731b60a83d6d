// Stand-in for Infragistics' UltraLabel border and padding: BorderStyleOuter draws a raised or
// sunken frame with the Label's own border; Padding is a Size (horizontal, vertical) as Infragistics
// has it, applied to the Label's padding on every side.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		private UIElementBorderStyle borderStyleOuter = UIElementBorderStyle.Default;

		public UIElementBorderStyle BorderStyleOuter
		{
			get { return borderStyleOuter; }
			set
			{
				borderStyleOuter = value;
				BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
			}
		}

		public new Size Padding
		{
			get { return new Size(base.Padding.Left, base.Padding.Top); }
			set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
		}
	}
}
