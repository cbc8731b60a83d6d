/*
 * Orders list view rows by the text of one subitem column, using ordinal case-insensitive
 * comparison, and flips the sign for descending order. The non-generic Compare casts both
 * arguments and forwards them to the generic one.
 */
using System.Collections;
using System.Windows.Forms;

namespace ListManager
{

    //This class implements IComparer interface for sorting items in list manager columns //

    internal class ColumnComparer : IComparer,System.Collections.Generic.IComparer<ListViewItem>
    {
        /// <summary>
        /// Index into SubItems, so every compared item must have a subitem at this position.
        /// </summary>
        private readonly int _column;
        private readonly SortOrder _sortOrder;

        public ColumnComparer(int col, SortOrder order)
        {
            _column = col;
            _sortOrder = order;
        }

        public int Compare(object x, object y)
        {
            return Compare((ListViewItem)x, (ListViewItem)y);
        }

        public int Compare(ListViewItem x, ListViewItem y)
        {
            if (x == null || y == null)
            {
                // If either item is null the pair counts as equal rather than ordering nulls first
                // or last.
                return (0);
            }
            int funcReturnval = string.Compare(x.SubItems[_column].Text, y.SubItems[_column].Text, System.StringComparison.OrdinalIgnoreCase);

            if (_sortOrder == SortOrder.Descending)
            {
                // Negating the result flips the order: "apple" against "Banana" is negative
                // ascending and positive descending.
                funcReturnval = 0 - funcReturnval;
            }
            return funcReturnval;
        }
    }
}
