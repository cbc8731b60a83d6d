// Stand-in for Infragistics' UltraTextEditor (continued): its Appearance; a horizontal alignment of "Right" or
// "Center" aligns the text box's text.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraTextEditor
	{
		private Appearance _appearance;

		public Appearance Appearance
		{
			get => _appearance ?? (_appearance = new Appearance());
			set
			{
				_appearance = value;
				if (value != null)
					TextAlign = value.TextHAlignAsString == "Right" ? HorizontalAlignment.Right
						: value.TextHAlignAsString == "Center" ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			}
		}
	}
}
