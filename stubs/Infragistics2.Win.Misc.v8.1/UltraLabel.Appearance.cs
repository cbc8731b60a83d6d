// Stand-in for Infragistics' UltraLabel (continued): its Appearance aligns the label's text.
using System.Drawing;

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		private Infragistics.Win.Appearance appearance;

		public Infragistics.Win.Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				if (value == null)
					return;
				string h = value.TextHAlignAsString, v = value.TextVAlignAsString;
				int row = v == "Top" ? 0 : v == "Bottom" ? 2 : 1;
				int column = h == "Left" ? 0 : h == "Right" ? 2 : 1;
				TextAlign = (ContentAlignment)(1 << (row * 4 + column));
			}
		}
	}
}
