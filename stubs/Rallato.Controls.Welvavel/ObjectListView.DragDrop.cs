// Stand-in for Welvavel's drag and drop, clipboard, hit-test and group-key members, as 249's forms use
// them: the selected models are dragged as an OLVDataObject, a drop sink asks ModelCanDrop for the effect
// and tells ModelDropped the model under the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate object GroupKeyGetterDelegate(object rowObject);

	public partial class OLVColumn
	{
		/// <summary>The key a row is grouped under; without it, the cell's text.</summary>
		public GroupKeyGetterDelegate GroupKeyGetter { get; set; }

		internal string GetGroupKey(object rowObject)
		{
			return GroupKeyGetter != null ? Convert.ToString(GroupKeyGetter(rowObject)) ?? string.Empty : GetStringValue(rowObject);
		}
	}

	/// <summary>The models dragged from a list.</summary>
	public class OLVDataObject : DataObject
	{
		public OLVDataObject(ObjectListView listView, IList modelObjects)
		{
			ModelObjects = modelObjects;
			SetData(typeof(OLVDataObject), this);
		}

		public IList ModelObjects { get; }
	}

	public class ModelDropEventArgs : EventArgs
	{
		public object DataObject { get; set; }
		public object TargetModel { get; set; }
		public DragDropEffects Effect { get; set; }
	}

	/// <summary>What lies under a point of the list: the row, its model and its group.</summary>
	public class OlvListViewHitTestInfo
	{
		public OLVListItem Item { get; set; }
		public object RowObject { get { return Item?.RowObject; } }
		public OLVGroup Group { get; set; }
		public OLVColumn Column { get; set; }
	}

	public partial class ObjectListView
	{
		private bool _isSimpleDropSink;

		public event EventHandler<ModelDropEventArgs> ModelCanDrop;
		public event EventHandler<ModelDropEventArgs> ModelDropped;

		public bool IsSimpleDragSource { get; set; }

		public bool IsSimpleDropSink
		{
			get { return _isSimpleDropSink; }
			set
			{
				_isSimpleDropSink = value;
				AllowDrop = value;
			}
		}

		/// <summary>Set by a form that stores the list's layout itself.</summary>
		public bool SettingsEngineSuspended { get; set; }

		/// <summary>The row under the mouse.</summary>
		public OlvListViewHitTestInfo MouseMoveHitTest
		{
			get { return OlvHitTest(PointToClient(Cursor.Position)); }
		}

		public OLVListItem GetNthItemInDisplayOrder(int n)
		{
			return GetItemAt(n);
		}

		public OlvListViewHitTestInfo OlvHitTest(Point location)
		{
			ListViewHitTestInfo hit = HitTest(location);
			var item = hit.Item as OLVListItem;
			int index = item != null && hit.SubItem != null ? item.SubItems.IndexOf(hit.SubItem) : -1;
			return new OlvListViewHitTestInfo
			{
				Item = item,
				Column = index >= 0 ? Columns[index] as OLVColumn : null,
				Group = item == null ? null : OLVGroups.FirstOrDefault(g => g.Items.Contains(item))
			};
		}

		/// <summary>
		/// Puts the models (all of the list's rows when null) on the clipboard as text: the shown
		/// columns' headers, then one tab-separated line a row.
		/// </summary>
		public void CopyObjectsToClipboard(IList objectsToCopy)
		{
			IEnumerable<object> models = objectsToCopy != null ? objectsToCopy.Cast<object>() : FilteredObjects.Cast<object>();
			List<OLVColumn> columns = ShownColumns.ToList();
			var text = new StringBuilder();
			text.AppendLine(string.Join("\t", columns.Select(c => c.Text)));
			foreach (object model in models)
			{
				text.AppendLine(string.Join("\t", columns.Select(c => c.GetStringValue(model))));
			}
			Clipboard.SetText(text.ToString());
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if (IsSimpleDragSource && SelectedObjects.Count > 0)
			{
				DoDragDrop(new OLVDataObject(this, SelectedObjects), DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			if (IsSimpleDropSink)
			{
				drgevent.Effect = RaiseModelDrop(ModelCanDrop, drgevent, DragDropEffects.None).Effect;
			}
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			OnDragOver(drgevent);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			if (IsSimpleDropSink)
			{
				RaiseModelDrop(ModelDropped, drgevent, drgevent.Effect);
			}
		}

		private ModelDropEventArgs RaiseModelDrop(EventHandler<ModelDropEventArgs> handler, DragEventArgs drgevent, DragDropEffects effect)
		{
			object data = drgevent.Data as OLVDataObject ?? drgevent.Data?.GetData(typeof(OLVDataObject)) ?? drgevent.Data;
			return RaiseModelDrop(handler, data, PointToClient(new Point(drgevent.X, drgevent.Y)), effect);
		}

		/// <summary>Asks or tells the form about a drop of the data at the point (client coordinates).</summary>
		private ModelDropEventArgs RaiseModelDrop(EventHandler<ModelDropEventArgs> handler, object data, Point location, DragDropEffects effect)
		{
			OLVListItem target = OlvHitTest(location).Item;
			var args = new ModelDropEventArgs { DataObject = data, TargetModel = target?.RowObject, Effect = effect };
			handler?.Invoke(this, args);
			return args;
		}
	}
}
