// The suite's own list view (not in the tree): a ListView that asks its OnSelectionChanging handler
// before the selection moves to another item; a false answer puts the selection back.
using System;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class NewListView : ListView
	{
		/// <summary>True lets the selection move from a_previousItem to a_newItem.</summary>
		public delegate bool SelectionChanging(ListViewItem a_previousItem, ListViewItem a_newItem);

		public event SelectionChanging OnSelectionChanging;

		private ListViewItem _current;
		private bool _restoring;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (_restoring)
				return;
			ListViewItem next = SelectedItems.Count > 0 ? SelectedItems[0] : null;
			if (next == null)
			{
				// Between deselecting the old item and selecting the new one; the next change decides.
				base.OnSelectedIndexChanged(e);
				return;
			}
			if (_current != null && next != _current && _current.ListView == this && OnSelectionChanging != null
				&& !OnSelectionChanging(_current, next))
			{
				_restoring = true;
				try
				{
					next.Selected = false;
					_current.Selected = true;
					_current.Focused = true;
				}
				finally
				{
					_restoring = false;
				}
				return;
			}
			_current = next;
			base.OnSelectedIndexChanged(e);
		}
	}
}
