// Stand-in for Welvavel's ObjectListView (see ObjectListView.cs): the row of a cell's tip.
namespace Rallato.Controls.Welvavel
{
	public partial class ToolTipShowingEventArgs
	{
		/// <summary>The list item of the row whose cell shows the tip (the column's list finds it by the row's model).</summary>
		public OLVListItem Item
		{
			get { return (Column?.ListView as ObjectListView)?.GetItemFromObject(Model); }
		}
	}
}
