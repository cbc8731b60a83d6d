namespace Rallato.Snapshot
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// SnapshotListItemSorter is implements the IComparer interface,
    /// and sorts according to the columns SubItem values.
    /// </summary>
    public class SnapshotListItemSorter : IComparer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotListItemSorter" /> class.
        /// </summary>
        public SnapshotListItemSorter()
        {
            this.SortColumn = 0;
            this.ListSortOrder = SortOrder.Ascending;
        }

        /// <summary>
        /// Gets or sets the sort column.
        /// </summary>
        /// <value>
        /// The sort column.
        /// </value>
        public int SortColumn { get; set; }

        /// <summary>
        /// Gets or sets the list sort order.
        /// </summary>
        /// <value>
        /// The list sort order.
        /// </value>
        public SortOrder ListSortOrder { get; set; }

        /// <summary>
        /// Compares the specified time one.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>an int</returns>
        public int Compare(object x, object y)
        {
            int retval;
            var listviewX = (ListViewItem)x;
            var listviewY = (ListViewItem)y;

            // Column 0 holds dates; they are compared as dates so that, for example, 2/1 sorts
            // after 12/31 of the year before, which plain text would not do.
            if (this.SortColumn == 0)
            {
                try
                {
                    var timeone = Convert.ToDateTime(listviewX.SubItems[0].Text);
                    var timetwo = Convert.ToDateTime(listviewY.SubItems[0].Text);
                    retval = DateTime.Compare(timeone, timetwo);
                    // Equal dates fall back to the time column as text, which gives chronological
                    // order only when times share one fixed-width format.
                    if (retval == 0)
                    {
                        retval = string.Compare(listviewX.SubItems[1].Text, listviewY.SubItems[1].Text, false, CultureInfo.InvariantCulture);
                    }
                }
                catch
                {
                    retval = string.Compare(listviewX.SubItems[this.SortColumn].Text, listviewY.SubItems[this.SortColumn].Text, false, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                retval = string.Compare(listviewX.SubItems[this.SortColumn].Text, listviewY.SubItems[this.SortColumn].Text, false, CultureInfo.InvariantCulture);
            }

            if (this.ListSortOrder == SortOrder.Ascending)
            {
                return retval;
            }

            if (this.ListSortOrder == SortOrder.Descending)
            {
                return -retval;
            }

            // Reached only for SortOrder.None, where every pair counts as equal.
            return 0;
        }
    }
}
