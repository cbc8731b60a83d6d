// Stand-in for Welvavel's (ObjectListView's) editing features as the billing statement views use them:
// items that know their model, cell editors that a CellEditStarting handler hands in (validated, then
// put on the model through the column's AspectPutter or AspectName), check box cells and header check
// boxes that put their new value on the model, cell decorations shown as text, and right clicks on cells.
// The stand-in draws with the ListView's own look: a check box cell shows a check mark character, a
// header check box is toggled by a click on its header (its state is not drawn), styles are kept as set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate void AspectPutterDelegate(object rowObject, object newValue);

	public delegate string AspectToStringConverterDelegate(object value);

	/// <summary>A row: a ListViewItem that holds its model.</summary>
	public class OLVListItem : ListViewItem
	{
		public OLVListItem(object rowObject, IEnumerable<string> cellTexts)
			: base(cellTexts.Select(t => (ListViewSubItem)new OLVListSubItem { Text = t }).ToArray(), -1)
		{
			Tag = rowObject;
		}

		public object RowObject
		{
			get { return Tag; }
		}
	}

	/// <summary>A cell; a decoration is shown in place of an empty cell's text.</summary>
	public class OLVListSubItem : ListViewItem.ListViewSubItem
	{
		public object Decoration { get; set; }
	}

	/// <summary>A cell's decoration text; the stand-in shows it opaque, whatever the transparency given.</summary>
	public class TextDecoration
	{
		public TextDecoration(string text, int transparency)
		{
			Text = text;
		}

		public string Text { get; set; }
		public Color TextColor { get; set; }
		public Font Font { get; set; }
		public ContentAlignment Alignment { get; set; }
	}

	/// <summary>Draws a cell in the list's default way.</summary>
	public class BaseRenderer
	{
	}

	public class SimpleItemStyle
	{
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Font Font { get; set; }
	}

	public class HeaderStateStyle
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
	}

	public class HeaderFormatStyle
	{
		public HeaderStateStyle Normal { get; set; }
		public HeaderStateStyle Hot { get; set; }
		public HeaderStateStyle Pressed { get; set; }
	}

	public class HeaderCheckBoxChangingEventArgs : EventArgs
	{
		public OLVColumn Column { get; set; }
		public CheckState NewCheckState { get; set; }
		public bool Cancel { get; set; }
	}

	public class CellRightClickEventArgs : EventArgs
	{
		public OLVColumn Column { get; set; }
		public int ColumnIndex { get; set; }
		public object Model { get; set; }
		public OLVListItem Item { get; set; }
		public Point Location { get; set; }
		public bool Handled { get; set; }
		public ContextMenuStrip MenuStrip { get; set; }
		public OlvListViewHitTestInfo HitTest { get; set; }
	}

	public partial class CellEditEventArgs
	{
		/// <summary>The editor; a CellEditStarting handler may hand in its own.</summary>
		public Control Control { get; set; }
		public Rectangle CellBounds { get; set; }
		public OLVListItem ListViewItem { get; set; }
	}

	public partial class OLVColumn
	{
		public AspectPutterDelegate AspectPutter { get; set; }
		public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
		public string HeaderImageKey { get; set; }
		public bool HeaderCheckBox { get; set; }
		public CheckState HeaderCheckState { get; set; }
		public bool CheckBoxes { get; set; }
		public bool EnableButtonWhenItemIsDisabled { get; set; }
		public bool Searchable { get; set; } = true;
		public string ToolTipText { get; set; }

		/// <summary>
		/// Puts a new value on the model: through the AspectPutter, else into the property named by
		/// AspectName where it is writable.
		/// </summary>
		public void PutValue(object rowObject, object newValue)
		{
			if (AspectPutter != null)
			{
				AspectPutter(rowObject, newValue);
				return;
			}
			PropertyInfo property = string.IsNullOrEmpty(AspectName) || AspectName.Contains('.') ? null : rowObject.GetType().GetProperty(AspectName);
			if (property != null && property.CanWrite && (newValue == null || property.PropertyType.IsInstanceOfType(newValue)))
			{
				property.SetValue(rowObject, newValue, null);
			}
		}
	}

	public partial class ObjectListView
	{
		public event CellEditEventHandler CellEditValidating;
		public event CellEditEventHandler CellEditFinishing;
		public event CellEditEventHandler CellEditFinished;
		public event EventHandler<HeaderCheckBoxChangingEventArgs> HeaderCheckBoxChanging;
		public event EventHandler<CellRightClickEventArgs> CellRightClick;

		public SimpleItemStyle DisabledItemStyle { get; set; }
		public HeaderFormatStyle HeaderFormatStyle { get; set; }

		/// <summary>The stand-in paints no text under an editor, so this is kept as set.</summary>
		public bool UseTempTextBoxForCellEditting { get; set; } = true;

		public ListView.ListViewItemCollection ListViewItems
		{
			get { return Items; }
		}

		public List<OLVColumn> ColumnsInDisplayOrder
		{
			get { return Columns.OfType<OLVColumn>().OrderBy(c => c.DisplayIndex).ToList(); }
		}

		public OLVListItem GetItem(int index)
		{
			return GetItemAt(index);
		}

		public object GetObjectAt(int index)
		{
			return GetItem(index)?.RowObject;
		}

		/// <summary>Redraws the model's row from its aspects.</summary>
		public void RefreshObject(object modelObject)
		{
			UpdateObject(modelObject);
		}

		/// <summary>Check box cells show a check mark; they are empty where the value is null.</summary>
		partial void FormatCheckBoxCells(ListViewItem item, object model, List<OLVColumn> columns)
		{
			for (int i = 0; i < columns.Count; i++)
			{
				if (columns[i].CheckBoxes)
				{
					object value = columns[i].GetValue(model);
					item.SubItems[i].Text = value is bool ? ((bool)value ? "\u2611" : "\u2610") : string.Empty;
				}
			}
		}

		/// <summary>An empty cell with a text decoration shows the decoration's text in its colour.</summary>
		partial void ShowDecorations(ListViewItem item)
		{
			foreach (ListViewItem.ListViewSubItem cell in item.SubItems)
			{
				var decoration = (cell as OLVListSubItem)?.Decoration as TextDecoration;
				if (decoration != null && cell.Text.Length == 0)
				{
					item.UseItemStyleForSubItems = false;
					cell.Text = decoration.Text;
					cell.ForeColor = decoration.TextColor;
				}
			}
		}

		/// <summary>
		/// A click on a check box cell flips its value (null becomes checked) and puts it on the model.
		/// </summary>
		private bool ToggleCheckBoxCell(OLVColumn column, object model)
		{
			if (column == null || !column.CheckBoxes)
			{
				return false;
			}
			object value = column.GetValue(model);
			column.PutValue(model, !(value is bool && (bool)value));
			UpdateObject(model);
			return true;
		}

		/// <summary>
		/// A click on a header with a check box raises HeaderCheckBoxChanging; unless a handler
		/// cancels, the header takes the new state and every object takes it through the column.
		/// </summary>
		private void ToggleHeaderCheckBox(OLVColumn column)
		{
			var args = new HeaderCheckBoxChangingEventArgs
			{
				Column = column,
				NewCheckState = column.HeaderCheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked
			};
			HeaderCheckBoxChanging?.Invoke(this, args);
			if (args.Cancel)
			{
				return;
			}
			column.HeaderCheckState = args.NewCheckState;
			foreach (object model in _objects.ToList())
			{
				column.PutValue(model, args.NewCheckState == CheckState.Checked);
			}
			BuildList(true);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Right || CellRightClick == null)
			{
				return;
			}
			OlvListViewHitTestInfo hit = OlvHitTest(e.Location);
			var args = new CellRightClickEventArgs
			{
				Column = hit.Column,
				ColumnIndex = hit.Column?.Index ?? -1,
				Model = hit.RowObject,
				Item = hit.Item,
				Location = e.Location,
				HitTest = hit
			};
			CellRightClick(this, args);
			// The menu that the handler hands back opens where the list was clicked.
			if (!args.Handled && args.MenuStrip != null)
			{
				args.MenuStrip.Show(this, e.Location);
			}
		}

		/// <summary>
		/// The editor's value: a text box's text, a control's Value (a date picker's date), else the
		/// cell's value as it was (an editor that sets something other than the cell).
		/// </summary>
		private static object GetEditorValue(Control editor, CellEditEventArgs args)
		{
			if (editor is TextBox)
			{
				return editor.Text;
			}
			PropertyInfo property = editor.GetType().GetProperty("Value");
			return property != null ? property.GetValue(editor, null) : args.Value;
		}

		/// <summary>
		/// Ends an edit: CellEditValidating sees the editor's value (a cancel there drops it), then
		/// CellEditFinishing; the value is put on the model unless cancelled, then CellEditFinished.
		/// </summary>
		private void FinishCellEdit(Control editor, CellEditEventArgs args, bool commit)
		{
			args.NewValue = GetEditorValue(editor, args);
			args.Cancel = !commit;
			if (commit)
			{
				CellEditValidating?.Invoke(this, args);
			}
			CellEditFinishing?.Invoke(this, args);
			if (!args.Cancel)
			{
				args.Column.PutValue(args.RowObject, args.NewValue);
				args.Column.OnValueChanged(args.RowObject, args.NewValue);
			}
			CellEditFinished?.Invoke(this, args);
			BuildList(true);
		}
	}
}
