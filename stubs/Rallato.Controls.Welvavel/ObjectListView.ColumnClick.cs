// Stand-in for Welvavel (ObjectListView-style list): a click on a column header sorts by that column
// (again on the same column: the other way round) or, on a header with a check box, ticks it; the groups
// take their titles from the column's GroupKeyToTitleConverter; the empty-list message. Members that the
// List Manager (041) calls.
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate string GroupKeyToTitleConverterDelegate(object groupKey);

	public partial class OLVColumn
	{
		/// <summary>Turns a group's key (the row's value in this column) into the group's title.</summary>
		public GroupKeyToTitleConverterDelegate GroupKeyToTitleConverter { get; set; }
	}

	public partial class ObjectListView
	{
		/// <summary>The text that an empty list shows.</summary>
		public string EmptyListMsg { get; set; }

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			HandleColumnClick(this, e);
		}

		/// <summary>
		/// A header with a check box is ticked (see ToggleHeaderCheckBox); another column is sorted by:
		/// ascending, or the other way round when it is already the sort column.
		/// </summary>
		public void HandleColumnClick(object sender, ColumnClickEventArgs e)
		{
			var column = e.Column >= 0 && e.Column < Columns.Count ? Columns[e.Column] as OLVColumn : null;
			if (column == null)
				return;
			if (column.HeaderCheckBox)
				ToggleHeaderCheckBox(column);
			else
				Sort(column, column == LastSortColumn && LastSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
		}
	}
}
