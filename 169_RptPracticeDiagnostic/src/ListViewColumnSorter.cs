/*
 * Compares two list view rows by the text in one chosen column, ignoring case, and reverses the
 * result for descending order. The form sets SortColumn and Order before calling Sort on the list
 * view that uses this sorter.
 */
using System.Collections;
using System.Windows.Forms;

namespace RptPracticeDiagnostic
{
   public class ListViewColumnSorter : IComparer
   {
      private int ColumnToSort;
      private SortOrder OrderOfSort;
      private CaseInsensitiveComparer ObjectCompare;

      public ListViewColumnSorter()
      {
         this.ColumnToSort = 0;
         this.OrderOfSort = SortOrder.None;
         this.ObjectCompare = new CaseInsensitiveComparer();
      }

      /// <summary>
      /// For example, in column 1 "alpha" vs "Beta" gives a negative value, so ascending puts alpha
      /// first and descending puts Beta first. With Order None, the starting value, every pair
      /// compares as equal.
      /// </summary>
      public int Compare(object x, object y)
      {
         ListViewItem listViewItem1 = (ListViewItem) x;
         ListViewItem listViewItem2 = (ListViewItem) y;
         int num = this.ObjectCompare.Compare((object) listViewItem1.SubItems[this.ColumnToSort].Text, (object) listViewItem2.SubItems[this.ColumnToSort].Text);
         if (this.OrderOfSort == SortOrder.Ascending)
            return num;
         if (this.OrderOfSort == SortOrder.Descending)
            return -num;
         return 0;
      }

      public int SortColumn
      {
         get
         {
            return this.ColumnToSort;
         }
         set
         {
            this.ColumnToSort = value;
         }
      }

      public SortOrder Order
      {
         get
         {
            return this.OrderOfSort;
         }
         set
         {
            this.OrderOfSort = value;
         }
      }
   }
}
