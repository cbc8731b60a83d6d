// Stand-in for Welvavel's row and selection colours (ObjectListView): kept as set; the stand-in list draws with the
// ListView's own colours.
using System.Drawing;

namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView
	{
		/// <summary>When true the list draws its selection in the Highlight... colours.</summary>
		public bool UseCustomSelectionColors { get; set; }
		public Color AlternateRowBackColor { get; set; }
		public bool UseAlternatingBackColors { get; set; }
		public Color HighlightBackgroundColor { get; set; }
		public Color HighlightForegroundColor { get; set; }
		public Color UnfocusedHighlightBackgroundColor { get; set; }
		public Color UnfocusedHighlightForegroundColor { get; set; }

		public Color SelectedBackColor
		{
			get { return HighlightBackgroundColor; }
			set { HighlightBackgroundColor = value; }
		}

		public Color SelectedForeColor
		{
			get { return HighlightForegroundColor; }
			set { HighlightForegroundColor = value; }
		}

		/// <summary>The selected rows' back colour: the highlight colour set, else the system's.</summary>
		public Color SelectedBackColorOrDefault
		{
			get { return HighlightBackgroundColor.IsEmpty ? SystemColors.Highlight : HighlightBackgroundColor; }
		}
	}
}
