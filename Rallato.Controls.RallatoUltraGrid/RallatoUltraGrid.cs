// The suite's own data grid (not in the tree): an UltraGrid whose columns come from the bound records' column
// layout (PORep's DUGMetaData: data column, alias as header, width, order); only the members its callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Rallato.PORep;

namespace Rallato.Controls.RallatoUltraGrid
{
	public partial class RallatoUltraGrid : UserControl
	{
		private readonly UltraGrid _grid = new UltraGrid { Dock = DockStyle.Fill };
		private DUGMetaData _metaData;
		private object _dataSource;
		private List<object> _rows = new List<object>();

		public RallatoUltraGrid()
		{
			Controls.Add(_grid);
			_grid.DoubleClickRow += (s, e) => RowDoubleClick?.Invoke(this, e);
			_grid.MouseDown += (s, e) => OnMouseDown(e);
			_grid.MouseUp += (s, e) => OnMouseUp(e);
			_grid.View.DataSourceChanged += UltraGrid_DataSourceChanged;
		}

		public event DoubleClickRowEventHandler RowDoubleClick;

		public UltraGrid UltraGrid => _grid;
		public UltraGridLayout DisplayLayout => _grid.DisplayLayout;

		public bool AllowDelete { get; set; }
		public AllowAddNew AllowNew { get; set; }
		public bool AllowUpdate { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public bool NonEditable { get; set; }
		public SelectType SelectType
		{
			get => _grid.View.MultiSelect ? SelectType.Extended : SelectType.Single;
			set => _grid.View.MultiSelect = value == SelectType.Extended || value == SelectType.ExtendedAutoDrag;
		}
		public bool ShowRowSelector
		{
			get => _grid.View.RowHeadersVisible;
			set => _grid.View.RowHeadersVisible = value;
		}
		public TextTrimming TextTrimming { get; set; }
		public UltraGridRow FirstRow { get; set; }

		/// <summary>The records shown, one row each (a list).</summary>
		public object DataSource
		{
			get => _dataSource;
			set
			{
				_dataSource = value;
				_rows = value is IEnumerable list ? list.Cast<object>().ToList() : new List<object>();
				Rebind();
			}
		}

		/// <summary>The column layout: one column per element, in their order, headed by the alias.</summary>
		public DUGMetaData ColumnMetaData
		{
			get => _metaData;
			set
			{
				_metaData = value;
				BuildColumns();
			}
		}

		public UltraGridRow ActiveRow
		{
			get => _grid.ActiveRow;
			set => _grid.ActiveRow = value;
		}

		public object SelectedItem
		{
			get => ActiveRow?.ListObject;
			set
			{
				int index = value == null ? -1 : _rows.IndexOf(value);
				if (index >= 0)
					ActiveRow = _grid.Rows[index];
			}
		}

		public object[] SelectedItems
		{
			get => _grid.View.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.DataBoundItem).ToArray();
			set
			{
				_grid.View.ClearSelection();
				foreach (object item in value ?? new object[0])
				{
					int index = _rows.IndexOf(item);
					if (index >= 0)
						_grid.View.Rows[index].Selected = true;
				}
			}
		}

		public UltraGridColumn GetColumnByKeyName(string key)
		{
			DataGridViewColumn column = _grid.View.Columns[key];
			return new UltraGridColumn(key) { Hidden = column == null || !column.Visible };
		}

		/// <summary>Sorts the rows by the columns with these aliases (a stable sort: rows that are equal keep their order).</summary>
		public void SortByColumns(string[] aliases, bool descending)
		{
			foreach (string alias in aliases.Reverse())
			{
				DUGMetaDataElement element = _metaData?.Items.FirstOrDefault(el => el.ColumnAlias == alias);
				if (element == null)
					continue;
				Func<object, object> key = row => TypeDescriptor.GetProperties(row)[element.DataColumnName]?.GetValue(row);
				_rows = descending
					? _rows.OrderByDescending(key, Comparer<object>.Default).ToList()
					: _rows.OrderBy(key, Comparer<object>.Default).ToList();
			}
			Rebind();
		}

		public void SelectFirstRow()
		{
			if (_grid.Rows.Count > 0)
				ActiveRow = _grid.Rows[0];
		}

		private void Rebind()
		{
			_grid.DataSource = null;
			BuildColumns();
			_grid.DataSource = new BindingList<object>(_rows);
		}

		private void BuildColumns()
		{
			DataGridView view = _grid.View;
			view.Columns.Clear();
			if (_metaData == null)
				return;
			foreach (DUGMetaDataElement element in _metaData.Items.OrderBy(el => el.OriginX))
			{
				var column = new DataGridViewTextBoxColumn
				{
					Name = element.DataColumnName,
					DataPropertyName = element.DataColumnName,
					HeaderText = element.ColumnAlias,
					Width = element.Width > 0 ? element.Width : 100,
					SortMode = DataGridViewColumnSortMode.NotSortable,
				};
				view.Columns.Add(column);
			}
		}
	}
}
