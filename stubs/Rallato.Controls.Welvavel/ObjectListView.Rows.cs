// Stand-in for Welvavel's ObjectListView: the row format event, the tooltip's standard icons, rows found by
// model or position, objects inserted at a position, and the header and right-click menu switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public partial class FormatRowEventArgs : EventArgs
	{
		public object Model { get; set; }
		public ListViewItem Item { get; set; }
	}

	/// <summary>The tooltip that a cell's CellToolTipShowing handler fills in.</summary>
	public class ToolTipControl
	{
		public enum StandardIcons
		{
			None = 0,
			Warning = 2
		}
	}

	public partial class ToolTipShowingEventArgs
	{
		public string Title { get; set; }
		public ToolTipControl.StandardIcons StandardIcon { get; set; }
	}

	public partial class CellEditEventArgs
	{
		/// <summary>When false the list does not dispose the editor after the edit (its owner reuses it).</summary>
		public bool AutoDispose { get; set; } = true;
	}

	public partial class OLVColumn
	{
		/// <summary>Whether the column offers a filter menu; the stand-in list has none.</summary>
		public bool UseFiltering { get; set; }
	}

	public static class OLVListItemExtensions
	{
		public static OLVListSubItem GetSubItem(this OLVListItem item, int index)
		{
			return index >= 0 && index < item.SubItems.Count ? item.SubItems[index] as OLVListSubItem : null;
		}
	}

	public partial class SearchBar
	{
		private readonly List<ObjectListView> _additionalBoundControls = new List<ObjectListView>();

		/// <summary>Another list that the search text filters as well.</summary>
		public void AddAdditionalBoundControl(ObjectListView list)
		{
			if (list != null && !_additionalBoundControls.Contains(list))
				_additionalBoundControls.Add(list);
		}

		private void SearchAdditionalBoundControls()
		{
			_additionalBoundControls.ForEach(list => list.FilterByText(Text));
		}
	}

	public partial class ObjectListView
	{
		public enum ColumnSelectBehaviour
		{
			None,
			ModelDialog
		}

		public event EventHandler Load;
		public event EventHandler<FormatRowEventArgs> FormatRow;

		public bool HeaderWordWrap { get; set; }
		public bool ShowFilterMenuOnRightClick { get; set; }
		public bool SelectColumnsOnRightClick { get; set; }
		public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Load?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The row at the position in display order.</summary>
		public OLVListItem GetItemAt(int index)
		{
			return index >= 0 && index < Items.Count ? Items[index] as OLVListItem : null;
		}

		public OLVListItem GetItemFromObject(object model)
		{
			return Items.Cast<ListViewItem>().FirstOrDefault(i => Equals(i.Tag, model)) as OLVListItem;
		}

		public OLVListItem GetLastItemInDisplayOrder()
		{
			return Items.Count == 0 ? null : Items[Items.Count - 1] as OLVListItem;
		}

		public OLVListItem GetPreviousItem(ListViewItem item)
		{
			int index = item == null ? Items.Count : item.Index;
			return index > 0 ? Items[index - 1] as OLVListItem : null;
		}

		/// <summary>The model's position among the list's objects; -1 when it is not there.</summary>
		public int IndexOfObject(object model)
		{
			return _objects.IndexOf(model);
		}

		public void InsertObjectsAt(int index, ICollection modelObjects)
		{
			ChangeObjects(() => _objects.InsertRange(Math.Max(0, Math.Min(index, _objects.Count)), modelObjects.Cast<object>()), true);
		}

		/// <summary>Shows the row (or the row of the model) again as its model is now.</summary>
		public void RefreshItem(object itemOrModel)
		{
			object model = itemOrModel is ListViewItem item ? item.Tag : itemOrModel;
			if (model != null)
				UpdateObject(model);
		}

		/// <summary>Ends the open cell edit: canceled drops the edited value, otherwise it is kept.</summary>
		public void FinishCellEdit(bool canceled = false)
		{
			CloseCellEditor(!canceled);
		}

		/// <summary>Raises FormatRow; true when the handler asked for cell format events on this row.</summary>
		private bool OnFormatRow(ListViewItem item, object model)
		{
			var args = new FormatRowEventArgs { Model = model, Item = item };
			FormatRow?.Invoke(this, args);
			return args.UseCellFormatEvents;
		}
	}
}
