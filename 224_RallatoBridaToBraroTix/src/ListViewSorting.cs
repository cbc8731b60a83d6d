using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>Sorts list view rows by one column's text, ignoring case.</summary>
	public class ListViewItemCompare : IComparer
	{
		private readonly int m_column;

		public ListViewItemCompare(int column)
		{
			m_column = column;
		}

		public int Compare(object x, object y)
		{
			return string.Compare(ColumnSortingInfo.Text((ListViewItem)x, m_column), ColumnSortingInfo.Text((ListViewItem)y, m_column),
				StringComparison.CurrentCultureIgnoreCase);
		}
	}

	/// <summary>One sort key of a ListViewItemComparer: a column, its order and how its text compares.</summary>
	public class ColumnSortingInfo
	{
		public enum CompareSense
		{
			CaseInsensitiveString,
			DateTimeString,
			Precent
		}

		public readonly int Column;
		public readonly SortOrder Order;
		public readonly CompareSense Sense;

		public ColumnSortingInfo(int column, SortOrder and, CompareSense withSenseOf)
		{
			Column = column;
			Order = and;
			Sense = withSenseOf;
		}

		internal static string Text(ListViewItem item, int column)
		{
			return column < item.SubItems.Count ? item.SubItems[column].Text : string.Empty;
		}

		internal int Compare(ListViewItem x, ListViewItem y)
		{
			string a = Text(x, Column), b = Text(y, Column);
			int result;
			switch (Sense)
			{
				case CompareSense.DateTimeString:
					DateTime da, db;
					bool ha = DateTime.TryParse(a, out da), hb = DateTime.TryParse(b, out db);
					result = ha && hb ? da.CompareTo(db) : ha.CompareTo(hb);
					break;
				case CompareSense.Precent:
					double pa, pb;
					bool na = double.TryParse(a.Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.CurrentCulture, out pa);
					bool nb = double.TryParse(b.Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.CurrentCulture, out pb);
					result = na && nb ? pa.CompareTo(pb) : na.CompareTo(nb);
					break;
				default:
					result = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
					break;
			}
			return Order == SortOrder.Descending ? -result : result;
		}
	}

	/// <summary>Sorts list view rows by several columns in turn (the first key that differs decides).</summary>
	public class ListViewItemComparer : IComparer
	{
		private readonly List<ColumnSortingInfo> m_columns = new List<ColumnSortingInfo>();

		public void AddSortColumn(ColumnSortingInfo column)
		{
			m_columns.Add(column);
		}

		public int Compare(object x, object y)
		{
			foreach (ColumnSortingInfo column in m_columns)
			{
				int result = column.Compare((ListViewItem)x, (ListViewItem)y);
				if (result != 0)
					return result;
			}
			return 0;
		}
	}
}
