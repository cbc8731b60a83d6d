// Stand-in for Welvavel's ObjectListView: a WinForms ListView that lists model objects, one row each,
// through its OLVColumns, sorted by the primary sort column and filtered by the search bar's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView : ListView, ISupportInitialize
	{
		public enum CellEditActivateMode
		{
			None = 0,
			SingleClick = 1,
			DoubleClick = 2,
			SingleClickAlways = 4
		}

		private readonly List<object> _objects = new List<object>();
		private string _filterText = string.Empty;
		private int _selectionUpdates;
		private bool _selectionChangePending;

		public ObjectListView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
		}

		public event EventHandler SelectionChanged;
		public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
		public event CellEditEventHandler CellEditStarting;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
		public CellEditActivateMode CellEditActivation { get; set; }
		public bool CellEditEnterChangesRows { get; set; }
		public CellEditKeyEngine CellEditKeyEngine { get; set; }
		public string GrandTotalTextDefault { get; set; }
		public string SubTotalTextDefault { get; set; }
		public Point LowLevelScroll { get; set; }
		public bool ShowCommandMenuOnRightClick { get; set; }
		public bool LastColumnFillsFreeSpace { get; set; }
		public int RowHeight { get; set; } = -1;
		public bool CanUseApplicationIdle { get; set; } = true;
		public OLVColumn PrimarySortColumn { get; set; }
		public SortOrder PrimarySortOrder { get; set; } = SortOrder.Ascending;
		public SortDelegate CustomSorter { get; set; }

		/// <summary>
		/// An empty size (the designers' default) keeps the list's own tile size.
		/// </summary>
		public new Size TileSize
		{
			get { return base.TileSize; }
			set
			{
				if (value.Width > 0 && value.Height > 0)
				{
					base.TileSize = value;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ListViewItem FocusedItem
		{
			get { return base.FocusedItem; }
			set
			{
				if (value != null)
				{
					base.FocusedItem = value;
				}
			}
		}

		public bool MultiRowSelect
		{
			get { return MultiSelect; }
			set { MultiSelect = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable Objects
		{
			get { return _objects; }
			set { SetObjects(value); }
		}

		/// <summary>
		/// The objects that the search text leaves in the list, in the list's order.
		/// </summary>
		public IEnumerable FilteredObjects
		{
			get { return Items.Cast<ListViewItem>().Select(i => i.Tag).ToList(); }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void SetObjects(IEnumerable collection)
		{
			ChangeObjects(() =>
			{
				_objects.Clear();
				if (collection != null)
				{
					_objects.AddRange(collection.Cast<object>());
				}
			}, false);
		}

		public void AddObjects(ICollection modelObjects)
		{
			ChangeObjects(() => _objects.AddRange(modelObjects.Cast<object>()), true);
		}

		public void RemoveObjects(ICollection modelObjects)
		{
			ChangeObjects(() =>
			{
				foreach (object model in modelObjects)
				{
					_objects.Remove(model);
				}
			}, true);
		}

		/// <summary>Changes the list's objects, lists them again and raises ItemsChanged.</summary>
		private void ChangeObjects(Action change, bool keepSelection)
		{
			change();
			BuildList(keepSelection);
			ItemsChanged?.Invoke(this, new ItemsChangedEventArgs());
		}

		public int GetObjectCount()
		{
			return _objects.Count;
		}

		public int GetItemCount()
		{
			return Items.Count;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList SelectedObjects
		{
			get { return SelectedListItems().Select(i => i.Tag).ToList(); }
			set
			{
				var wanted = value == null ? new HashSet<object>() : new HashSet<object>(value.Cast<object>());
				ChangeSelection(() =>
				{
					foreach (ListViewItem item in Items)
					{
						item.Selected = wanted.Contains(item.Tag);
					}
				});
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedObject
		{
			get { return SelectedItem?.Tag; }
			set
			{
				SelectedObjects = value == null ? new object[0] : new[] { value };
				// The selected row takes the focus, as a click on it would.
				FocusedItem = SelectedItem;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return SelectedItem?.Index ?? -1; }
			set
			{
				ChangeSelection(() =>
				{
					foreach (ListViewItem item in Items)
					{
						item.Selected = item.Index == value;
					}
				});
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OLVListItem SelectedItem
		{
			get { return SelectedListItems().FirstOrDefault() as OLVListItem; }
			set { SelectedObject = value?.Tag; }
		}

		// Read from the items: Mono's SelectedItems stays empty until the list's window exists.
		private IEnumerable<ListViewItem> SelectedListItems()
		{
			return Items.Cast<ListViewItem>().Where(i => i.Selected);
		}

		public void SelectAll()
		{
			ChangeSelection(() =>
			{
				foreach (ListViewItem item in Items)
				{
					item.Selected = true;
				}
			});
		}

		public void ClearSelectedItems()
		{
			ChangeSelection(() => SelectedItems.Clear());
		}

		public void EnsureModelVisible(object model)
		{
			GetItemFromObject(model)?.EnsureVisible();
		}

		/// <summary>
		/// Keeps the rows whose text in any column holds the search text (case ignored); an empty
		/// text shows every object.
		/// </summary>
		public void FilterByText(string text)
		{
			_filterText = text ?? string.Empty;
			BuildList(true);
		}

		private IEnumerable<OLVColumn> ShownColumns
		{
			get { return Columns.OfType<OLVColumn>(); }
		}

		private void BuildList(bool keepSelection)
		{
			var selected = keepSelection ? new HashSet<object>(SelectedObjects.Cast<object>()) : new HashSet<object>();
			object focused = keepSelection ? FocusedItem?.Tag : null;
			IEnumerable<object> rows = _objects;
			if (_filterText.Length > 0)
			{
				rows = rows.Where(o => ShownColumns.Any(c => c.GetStringValue(o).IndexOf(_filterText, StringComparison.OrdinalIgnoreCase) >= 0));
			}
			if (PrimarySortColumn != null && PrimarySortOrder != SortOrder.None && CustomSorter == null)
			{
				OLVColumn sortColumn = PrimarySortColumn;
				rows = PrimarySortOrder == SortOrder.Descending
					? rows.OrderByDescending(o => sortColumn.GetValue(o), Comparer<object>.Create(CompareValues))
					: rows.OrderBy(o => sortColumn.GetValue(o), Comparer<object>.Create(CompareValues));
			}
			ChangeSelection(() =>
			{
				BeginUpdate();
				Items.Clear();
				foreach (object model in rows)
				{
					var columns = ShownColumns.ToList();
					var item = new OLVListItem(model, columns.Count > 0 ? columns.Select(c => c.GetStringValue(model)) : new[] { Convert.ToString(model) });
					FormatRowCells(item, model, columns);
					Items.Add(item);
					item.Selected = selected.Contains(model);
				}
				BuildGroups();
				EndUpdate();
				// The focus stays on the focused model's new row.
				FocusedItem = focused == null ? null : GetItemFromObject(focused);
			});
		}

		private static int CompareValues(object x, object y)
		{
			if (x is IComparable comparable && y != null && x.GetType() == y.GetType())
			{
				return comparable.CompareTo(y);
			}
			return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Runs a selection change as one.
		/// </summary>
		private void ChangeSelection(Action change)
		{
			_selectionUpdates++;
			try
			{
				change();
			}
			finally
			{
				_selectionUpdates--;
			}
			SelectionMayHaveChanged();
		}

		/// <summary>
		/// SelectionChanged comes once for all the changes made before the application next goes
		/// idle, as the list's callers expect (they pump Application.RaiseIdle to see it at once).
		/// </summary>
		private void SelectionMayHaveChanged()
		{
			if (_selectionUpdates == 0 && !_selectionChangePending)
			{
				_selectionChangePending = true;
				Application.Idle += RaiseSelectionChanged;
			}
		}

		private void RaiseSelectionChanged(object sender, EventArgs e)
		{
			Application.Idle -= RaiseSelectionChanged;
			_selectionChangePending = false;
			// A list closed with its window before the idle came reports nothing.
			if (IsDisposed)
			{
				return;
			}
			// Only a real change is reported: rebuilding the rows with the same selection is none.
			object[] selection = SelectedListItems().Select(i => i.Tag).ToArray();
			if (selection.SequenceEqual(_lastSelection))
			{
				return;
			}
			_lastSelection = selection;
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		private object[] _lastSelection = new object[0];

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectionMayHaveChanged();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			OlvListViewHitTestInfo hit = OlvHitTest(e.Location);
			if (hit.Item != null && ToggleCheckBoxCell(hit.Column, hit.RowObject))
			{
				return;
			}
			if (CellEditActivation == CellEditActivateMode.SingleClick || CellEditActivation == CellEditActivateMode.SingleClickAlways)
			{
				StartCellEdit(e.Location);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (CellEditActivation == CellEditActivateMode.DoubleClick)
			{
				StartCellEdit(e.Location);
			}
		}

		/// <summary>
		/// Tells CellEditStarting which editable cell the user asked to edit; the stand-in opens no
		/// editor of its own, so a handler does the editing.
		/// </summary>
		private void StartCellEdit(Point location)
		{
			ListViewHitTestInfo hit = HitTest(location);
			if (hit.Item == null)
			{
				return;
			}
			int columnIndex = hit.SubItem != null ? hit.Item.SubItems.IndexOf(hit.SubItem) : 0;
			OLVColumn column = ShownColumns.ElementAtOrDefault(Math.Max(columnIndex, 0));
			if (column != null && column.IsEditable)
			{
				var args = new CellEditEventArgs(column, hit.Item.Tag, column.GetValue(hit.Item.Tag))
				{
					CellBounds = CellBounds(hit.Item, Math.Max(columnIndex, 0)),
					ListViewItem = hit.Item as OLVListItem
				};
				args.Control = EditorRegistry.GetEditor(hit.Item.Tag, column, args.Value);
				CellEditStarting?.Invoke(this, args);
				OpenCellEditor(args, hit.Item, Math.Max(columnIndex, 0));
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			FillFreeSpace();
		}

		/// <summary>
		/// The columns that fill free space (or the last one, with LastColumnFillsFreeSpace) share
		/// the width that the others leave.
		/// </summary>
		private void FillFreeSpace()
		{
			var columns = ShownColumns.ToList();
			if (columns.Count == 0)
			{
				return;
			}
			var fillers = columns.Where(c => c.FillsFreeSpace).ToList();
			if (fillers.Count == 0 && LastColumnFillsFreeSpace)
			{
				fillers.Add(columns[columns.Count - 1]);
			}
			if (fillers.Count == 0)
			{
				return;
			}
			int fixedWidth = columns.Except(fillers).Sum(c => c.Width);
			int free = ClientSize.Width - fixedWidth;
			foreach (OLVColumn filler in fillers)
			{
				filler.Width = Math.Max(filler.MinimumWidth, free / fillers.Count);
			}
		}
	}

	/// <summary>
	/// Stand-in for Welvavel's list control: the ObjectListView as the suite's lists use it.
	/// </summary>
	public partial class WelvavelControl : ObjectListView
	{
	}
}
