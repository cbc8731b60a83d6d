// Stand-in for Welvavel's row colours (ObjectListView): kept as set; the stand-in list draws with the ListView's own colours.
using System.Drawing;

namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView
	{
		public Color AlternateRowBackColor { get; set; }
		public bool UseAlternatingBackColors { get; set; }
		public Color HighlightBackgroundColor { get; set; }
		public Color HighlightForegroundColor { get; set; }
		public Color UnfocusedHighlightBackgroundColor { get; set; }
		public Color UnfocusedHighlightForegroundColor { get; set; }
	}
}
