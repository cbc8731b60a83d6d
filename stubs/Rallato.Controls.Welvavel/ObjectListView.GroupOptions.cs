// Stand-in for Welvavel's ObjectListView: the grouping options that the health history notes (100) set.
namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView
	{
		/// <summary>The column that the rows are always grouped by, whatever the sort column; null groups by the sort column.</summary>
		public OLVColumn AlwaysGroupByColumn { get; set; }

		/// <summary>Whether each group's header ends with the number of its rows.</summary>
		public bool ShowItemCountOnGroups { get; set; }
	}
}
