// Stand-in for Welvavel's ObjectListView: sorting, by a column given as itself, its index or its header text, with
// the events around a sort (a BeforeSorting handler may sort by another column) and the last sort column and order.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public class BeforeSortingEventArgs : EventArgs
	{
		public OLVColumn ColumnToSort { get; set; }
		public SortOrder SortOrder { get; set; }
	}

	public class AfterSortingEventArgs : EventArgs
	{
		public OLVColumn ColumnToSort { get; set; }
		public SortOrder SortOrder { get; set; }
	}

	public partial class ObjectListView
	{
		public event EventHandler<BeforeSortingEventArgs> BeforeSorting;
		public event EventHandler<AfterSortingEventArgs> AfterSorting;

		public OLVColumn LastSortColumn { get; set; }
		public SortOrder LastSortOrder { get; set; }
		public OLVColumn SecondarySortColumn { get; set; }
		public SortOrder SecondarySortOrder { get; set; }

		/// <summary>Lists the rows again in the primary sort column's order (or the custom sorter's).</summary>
		public void Sort()
		{
			if (CustomSorter != null)
			{
				CustomSorter(PrimarySortColumn, PrimarySortOrder);
			}
			BuildList(true);
		}

		/// <summary>
		/// Makes the column (or the one that a BeforeSorting handler puts in its place) the primary sort
		/// column in that order and sorts the rows.
		/// </summary>
		public void Sort(OLVColumn columnToSort, SortOrder order)
		{
			var before = new BeforeSortingEventArgs { ColumnToSort = columnToSort, SortOrder = order };
			BeforeSorting?.Invoke(this, before);
			PrimarySortColumn = before.ColumnToSort;
			PrimarySortOrder = before.SortOrder;
			LastSortColumn = before.ColumnToSort;
			LastSortOrder = before.SortOrder;
			Sort();
			AfterSorting?.Invoke(this, new AfterSortingEventArgs { ColumnToSort = before.ColumnToSort, SortOrder = before.SortOrder });
		}

		/// <summary>Sorts by the column in the present order (ascending where there is none).</summary>
		public void Sort(OLVColumn columnToSort)
		{
			if (columnToSort != null)
				Sort(columnToSort, PrimarySortOrder == SortOrder.None ? SortOrder.Ascending : PrimarySortOrder);
		}

		/// <summary>Sorts by the shown column at this index.</summary>
		public void Sort(int columnIndex)
		{
			Sort(columnIndex >= 0 && columnIndex < Columns.Count ? Columns[columnIndex] as OLVColumn : null);
		}

		/// <summary>Sorts by the column with this header text.</summary>
		public void Sort(string columnText)
		{
			Sort(AllColumns.Concat(Columns.OfType<OLVColumn>()).FirstOrDefault(c => c.Text == columnText));
		}
	}
}
