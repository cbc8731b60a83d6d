// Stand-in for Welvavel's per-cell features (ObjectListView): hidden columns, cell format and tooltip
// events, check boxes read and written on the model, image cells drawn from their aspect, and a plain
// editor for editable cells (a text box unless CellEditStarting hands in one) whose column reports the new value through ValueChanged.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate bool BooleanCheckStateGetterDelegate(object rowObject);

	public delegate bool BooleanCheckStatePutterDelegate(object rowObject, bool newValue);

	public class FormatCellEventArgs : EventArgs
	{
		public int ColumnIndex { get; set; }
		public OLVColumn Column { get; set; }
		public object Model { get; set; }
		public ListViewItem Item { get; set; }
		public OLVListSubItem SubItem { get; set; }
		/// <summary>The cell's value, as its column reads it from the model.</summary>
		public object CellValue { get; set; }
	}

	public partial class ToolTipShowingEventArgs : EventArgs
	{
		public int ColumnIndex { get; set; }
		public OLVColumn Column { get; set; }
		public object Model { get; set; }
		public ListViewItem.ListViewSubItem SubItem { get; set; }
		public string Text { get; set; }
		/// <summary>How long the tip stays, in milliseconds; 0 keeps the list's default.</summary>
		public int AutoPopDelay { get; set; }
		/// <summary>Set by a handler that showed the tip itself.</summary>
		public bool Handled { get; set; }
	}

	public class ValueChangedEventArgs : EventArgs
	{
		public ValueChangedEventArgs(object modelObject, object newValue)
		{
			ModelObject = modelObject;
			NewValue = newValue;
		}

		public object ModelObject { get; }
		public object NewValue { get; }
	}

	/// <summary>Draws a cell's aspect, an image, in place of text.</summary>
	public class ImageRenderer
	{
	}

	public partial class OLVColumn
	{
		public enum ButtonSizingMode
		{
			TextBounds,
			CellBounds,
			Custom
		}

		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		public bool IsVisible { get; set; } = true;
		public int MaximumWidth { get; set; } = -1;
		public string AspectToStringFormat { get; set; }
		public bool UseInitialLetterForGroup { get; set; }
		public ButtonSizingMode ButtonSizing { get; set; }
		public HorizontalAlignment? HeaderTextAlign { get; set; }
		public bool AutoCompleteEditor { get; set; } = true;
		public AutoCompleteMode AutoCompleteEditorMode { get; set; } = AutoCompleteMode.Append;

		public void OnValueChanged(object modelObject, object newValue)
		{
			ValueChanged?.Invoke(this, new ValueChangedEventArgs(modelObject, newValue));
		}
	}

	public partial class ObjectListView
	{
		private Control _cellEditor;
		private CellEditEventArgs _cellEditArgs;
		private bool _animationsPaused;
		private readonly ToolTip _cellToolTip = new ToolTip();
		private ListViewItem.ListViewSubItem _toolTipCell;

		public event EventHandler<FormatCellEventArgs> FormatCell;
		public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;

		public bool UseCellFormatEvents { get; set; }
		public BooleanCheckStateGetterDelegate BooleanCheckStateGetter { get; set; }
		public BooleanCheckStatePutterDelegate BooleanCheckStatePutter { get; set; }

		/// <summary>Shows the columns of AllColumns whose IsVisible is set, in their order.</summary>
		public void RebuildColumns()
		{
			BeginUpdate();
			Columns.Clear();
			foreach (OLVColumn column in AllColumns.Where(c => c.IsVisible))
			{
				Columns.Add(column);
			}
			EndUpdate();
			BuildList(true);
		}

		/// <summary>The stand-in animates nothing; the flag is kept as set.</summary>
		public void PauseAnimations(bool isPause)
		{
			_animationsPaused = isPause;
		}

		public void RemoveObject(object modelObject)
		{
			RemoveObjects(new[] { modelObject });
		}

		/// <summary>Redraws the model's row from its aspects.</summary>
		public void UpdateObject(object modelObject)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => UpdateObject(modelObject)));
				return;
			}
			BuildList(true);
		}

		partial void FormatRowCells(ListViewItem item, object model, System.Collections.Generic.List<OLVColumn> columns);

		partial void OpenCellEditor(CellEditEventArgs args, ListViewItem item, int columnIndex);

		partial void FormatCheckBoxCells(ListViewItem item, object model, System.Collections.Generic.List<OLVColumn> columns);

		partial void ShowDecorations(ListViewItem item);

		/// <summary>Called by BuildList for each row it makes: check state and cell formats.</summary>
		partial void FormatRowCells(ListViewItem item, object model, System.Collections.Generic.List<OLVColumn> columns)
		{
			bool rowCellEvents = OnFormatRow(item, model);
			FormatCheckBoxCells(item, model, columns);
			if (CheckBoxes && BooleanCheckStateGetter != null)
			{
				item.Checked = BooleanCheckStateGetter(model);
			}
			for (int i = 0; i < columns.Count; i++)
			{
				if (columns[i].Renderer is ImageRenderer)
				{
					item.SubItems[i].Text = string.Empty;
				}
			}
			if (!(UseCellFormatEvents || rowCellEvents) || FormatCell == null)
			{
				return;
			}
			item.UseItemStyleForSubItems = false;
			for (int i = 0; i < columns.Count; i++)
			{
				FormatCell(this, new FormatCellEventArgs { ColumnIndex = columns[i].Index, Column = columns[i], Model = model, Item = item, SubItem = item.SubItems[i] as OLVListSubItem, CellValue = columns[i].GetValue(model) });
			}
			ShowDecorations(item);
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);
			if (BooleanCheckStatePutter != null && ice.Index >= 0 && ice.Index < Items.Count)
			{
				bool value = BooleanCheckStatePutter(Items[ice.Index].Tag, ice.NewValue == CheckState.Checked);
				ice.NewValue = value ? CheckState.Checked : CheckState.Unchecked;
			}
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			base.OnDrawColumnHeader(e);
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			e.DrawDefault = View != View.Details && !RenderedByItemRenderer(e);
			base.OnDrawItem(e);
		}

		/// <summary>Owner drawing: image cells draw their aspect's image, the others draw as usual.</summary>
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			var column = e.Header as OLVColumn;
			Image image = column != null && column.Renderer is ImageRenderer ? column.GetValue(e.Item.Tag) as Image : null;
			if (image == null)
			{
				e.DrawDefault = true;
			}
			else
			{
				e.DrawBackground();
				e.Graphics.DrawImage(image, e.Bounds.X + (e.Bounds.Width - image.Width) / 2, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
			}
			base.OnDrawSubItem(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ListViewHitTestInfo hit = HitTest(e.Location);
			if (hit.SubItem == _toolTipCell)
			{
				return;
			}
			_toolTipCell = hit.SubItem;
			_cellToolTip.SetToolTip(this, null);
			if (hit.Item == null || hit.SubItem == null || CellToolTipShowing == null)
			{
				return;
			}
			int index = hit.Item.SubItems.IndexOf(hit.SubItem);
			var column = Columns[index] as OLVColumn;
			var args = new ToolTipShowingEventArgs { ColumnIndex = column?.Index ?? index, Column = column, Model = hit.Item.Tag, SubItem = hit.SubItem };
			CellToolTipShowing(this, args);
			if (!string.IsNullOrEmpty(args.Text))
			{
				if (args.AutoPopDelay > 0)
				{
					_cellToolTip.AutoPopDelay = args.AutoPopDelay;
				}
				_cellToolTip.SetToolTip(this, args.Text);
			}
		}

		/// <summary>
		/// Opens a text box over an editable cell that no CellEditStarting handler cancelled;
		/// Enter or leaving the box hands the text to the column's ValueChanged, Escape drops it.
		/// </summary>
		partial void OpenCellEditor(CellEditEventArgs args, ListViewItem item, int columnIndex)
		{
			if (args.Cancel)
			{
				return;
			}
			CloseCellEditor(false);
			_cellEditArgs = args;
			_cellEditor = args.Control ?? new TextBox { Bounds = CellBounds(item, columnIndex), Text = Convert.ToString(args.Value) };
			_cellEditor.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				{
					CloseCellEditor(e.KeyCode == Keys.Enter);
					e.Handled = true;
				}
			};
			_cellEditor.Leave += (s, e) => CloseCellEditor(true);
			Controls.Add(_cellEditor);
			_cellEditor.Focus();
			(_cellEditor as TextBox)?.SelectAll();
		}

		private Rectangle CellBounds(ListViewItem item, int columnIndex)
		{
			Rectangle bounds = item.SubItems[columnIndex].Bounds;
			if (columnIndex == 0 && Columns.Count > 0)
			{
				bounds.Width = Columns[0].Width;
			}
			return bounds;
		}

		/// <summary>Ends the open edit, if any (see FinishCellEdit).</summary>
		private void CloseCellEditor(bool commit)
		{
			Control editor = _cellEditor;
			if (editor == null)
			{
				return;
			}
			_cellEditor = null;
			Controls.Remove(editor);
			FinishCellEdit(editor, _cellEditArgs, commit);
			if (_cellEditArgs == null || _cellEditArgs.AutoDispose)
				editor.Dispose();
		}
	}
}
