// Stand-in for Infragistics' UltraGrid: a read-only DataGridView bound to a list; its rows are wrapped as
// UltraGridRow (ListObject = the bound item). Only the members the parts call.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}

	public class UltraGridOverride
	{
		public RowSizing RowSizing { get; set; }
	}

	public class UltraGridLayout
	{
		public UltraGridOverride Override { get; } = new UltraGridOverride();
		public TabNavigation TabNavigation { get; set; }
	}

	public class UltraGridRow
	{
		internal UltraGridRow(UltraGrid grid, DataGridViewRow row) { Grid = grid; ViewRow = row; }
		internal UltraGrid Grid { get; }
		internal DataGridViewRow ViewRow { get; }
		public object ListObject => ViewRow.DataBoundItem;
		public int Index => ViewRow.Index;
		public bool Selected
		{
			get => ViewRow.Selected;
			set => ViewRow.Selected = value;
		}
	}

	public class RowsCollection : IEnumerable<UltraGridRow>
	{
		private readonly UltraGrid _grid;
		internal RowsCollection(UltraGrid grid) { _grid = grid; }
		public int Count => _grid.View.Rows.Count;
		public UltraGridRow this[int index] => new UltraGridRow(_grid, _grid.View.Rows[index]);
		public IEnumerator<UltraGridRow> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class UltraGrid : UserControl
	{
		public UltraGrid()
		{
			View = new DataGridView
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AutoGenerateColumns = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				MultiSelect = false,
			};
			Controls.Add(View);
			Rows = new RowsCollection(this);
			View.CellDoubleClick += (s, e) =>
			{
				if (e.RowIndex >= 0)
					DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(Rows[e.RowIndex]));
			};
			View.MouseDown += (s, e) => OnMouseDown(e);
			View.MouseUp += (s, e) => OnMouseUp(e);
		}

		/// <summary>The grid underneath (the stand-in's own).</summary>
		public DataGridView View { get; }
		public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();
		public RowsCollection Rows { get; }
		public event DoubleClickRowEventHandler DoubleClickRow;

		public object DataSource
		{
			get => View.DataSource;
			set => View.DataSource = value;
		}

		public UltraGridRow ActiveRow
		{
			get => View.CurrentRow == null ? null : new UltraGridRow(this, View.CurrentRow);
			set
			{
				if (value == null)
					return;
				View.ClearSelection();
				View.CurrentCell = FirstVisibleCell(value.ViewRow);
				value.ViewRow.Selected = true;
			}
		}

		private static DataGridViewCell FirstVisibleCell(DataGridViewRow row)
		{
			foreach (DataGridViewCell cell in row.Cells)
				if (cell.Visible)
					return cell;
			return null;
		}
	}
}
