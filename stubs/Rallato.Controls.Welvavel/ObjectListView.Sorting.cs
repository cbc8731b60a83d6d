// Stand-in for Welvavel's ObjectListView: sorting by a given column, and the selection colours switch.
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView
	{
		/// <summary>When true the list draws its selection in the Highlight... colours.</summary>
		public bool UseCustomSelectionColors { get; set; }

		/// <summary>Makes the column the primary sort column in that order and sorts the rows.</summary>
		public void Sort(OLVColumn columnToSort, SortOrder order)
		{
			SortWithEvents(columnToSort, order);
		}
	}
}
