// Stand-in: the toolbars' background appearance and the size of small tool images.
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		public Infragistics.Win.Appearance Appearance { get; set; }

		public Size ImageSizeSmall { get; set; } = new Size(16, 16);
	}
}
