/*
 * Orders list view groups by header text, ordinal and case-insensitive, and reverses the result
 * when the sort order is descending.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ListManager
{
    internal class ListViewGroupComparer : IComparer<ListViewGroup>
    {
        private readonly SortOrder _sortOrder;

        public ListViewGroupComparer(SortOrder order)
        {
            _sortOrder = order;
        }

        public int Compare(ListViewGroup x, ListViewGroup y)
        {
            if (x == null || y == null)
            {
                // A null group on either side counts as equal to the other.
                return 0;
            }

            int funcReturnval = string.Compare(x.Header, y.Header, System.StringComparison.OrdinalIgnoreCase);

            if (_sortOrder == SortOrder.Descending)
            {
                // Negating reverses the order, so header "A" ahead of "b" ascending comes after it
                // descending.
                funcReturnval = 0 - funcReturnval;
            }

            return funcReturnval;
        }
    }
}
