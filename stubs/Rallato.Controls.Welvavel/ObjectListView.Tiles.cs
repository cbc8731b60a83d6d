// Stand-in for Welvavel's (ObjectListView's) tile view and data list as the attachment views use them:
// an item renderer that draws each tile itself, a preview control shown beside the list, single-object adds, and the data-bound list (FastDataListView) that a search bar filters.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate object ImageGetterDelegate(object rowObject);

	/// <summary>Draws a whole item; RenderItem answers false to leave the item to the list.</summary>
	public abstract class AbstractRenderer
	{
		public virtual bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject)
		{
			return false;
		}
	}

	public partial class OLVColumn
	{
		/// <summary>The image (index or key in the list's image list) of a cell; kept as set.</summary>
		public ImageGetterDelegate ImageGetter { get; set; }
		public bool IsTileViewColumn { get; set; }
		public StringAlignment? CellVerticalAlignment { get; set; }
	}

	public partial class ObjectListView
	{
		private AbstractRenderer _itemRenderer;
		private Control _previewControl;

		public static SmoothingMode SmoothingMode { get; set; } = SmoothingMode.HighQuality;
		public static TextRenderingHint TextRenderingHint { get; set; } = TextRenderingHint.SystemDefault;

		public bool ShowPreviewPanel { get; set; }
		public int CellEditMaxLength { get; set; }
		public bool CellEditUseWholeCell { get; set; }

		/// <summary>Draws every item itself (the list is owner drawn while one is set).</summary>
		public AbstractRenderer ItemRenderer
		{
			get { return _itemRenderer; }
			set
			{
				_itemRenderer = value;
				OwnerDraw = value != null;
			}
		}

		/// <summary>
		/// A control shown below the list (with ShowPreviewPanel) that follows the selection: it is told
		/// the selected object through its SelectedObject property when it has one.
		/// </summary>
		public void SetPreviewControl(Control preview)
		{
			_previewControl = preview;
			if (preview == null)
			{
				return;
			}
			var property = preview.GetType().GetProperty("SelectedObject");
			if (property != null && property.CanWrite)
			{
				SelectionChanged += (s, e) => property.SetValue(preview, SelectedObject, null);
			}
		}

		public void AddObject(object modelObject)
		{
			AddObjects(new[] { modelObject });
		}

		public void ClearObjects()
		{
			SetObjects(null);
		}

		/// <summary>Lists the objects again (after a change of view or of the objects themselves).</summary>
		public void BuildList()
		{
			BuildList(true);
		}

		/// <summary>True where the item renderer drew the item.</summary>
		private bool RenderedByItemRenderer(DrawListViewItemEventArgs e)
		{
			return _itemRenderer != null && _itemRenderer.RenderItem(e, e.Graphics, e.Bounds, e.Item.Tag);
		}
	}

	/// <summary>The list bound to a data source: its rows are the source's items.</summary>
	public class FastDataListView : ObjectListView
	{
		private object _dataSource;

		/// <summary>Kept as set: the stand-in lists its rows as the list's own items, not virtually.</summary>
		public new bool VirtualMode { get; set; }

		public object DataSource
		{
			get { return _dataSource; }
			set
			{
				// No source before and none now (the designers' default): nothing to list again.
				if (value == null && _dataSource == null)
				{
					return;
				}
				_dataSource = value;
				SetObjects(value as IEnumerable);
			}
		}
	}

	public partial class SearchBar
	{
		/// <summary>Filters the given list as the user types.</summary>
		public void HookToFastListView(ObjectListView list)
		{
			BoundControl = list;
		}
	}
}
