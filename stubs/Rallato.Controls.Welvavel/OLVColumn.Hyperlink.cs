// Stand-in for the Welvavel list's column (ObjectListView-like): the hyperlink switch that 063's lists set.
namespace Rallato.Controls.Welvavel
{
	public partial class OLVColumn
	{
		/// <summary>Whether the column's cells are shown as links (a display setting; the stand-in draws them as plain text).</summary>
		public bool Hyperlink { get; set; }
	}
}
