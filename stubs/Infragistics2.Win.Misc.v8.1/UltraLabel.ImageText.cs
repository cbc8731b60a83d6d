// Stand-in for Infragistics' UltraLabel (continued): the size the appearance's image is drawn at,
// and whether the text wraps (AutoEllipsis cuts an unwrapped text that is too long).
using System.Drawing;

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		public Size ImageSize { get; set; } = new Size(16, 16);

		public bool WrapText
		{
			get { return !AutoEllipsis; }
			set { AutoEllipsis = !value; }
		}
	}
}
