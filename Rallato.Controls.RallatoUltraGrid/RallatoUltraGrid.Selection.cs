// The suite's own data grid (continued): SelectionChanged, raised when the selected rows change (the
// Document Center's signature list shows the selected signature).
using System;
using Infragistics.Win.UltraWinGrid;

namespace Rallato.Controls.RallatoUltraGrid
{
	public partial class RallatoUltraGrid
	{
		private AfterSelectChangeEventHandler _selectionChanged;

		public event AfterSelectChangeEventHandler SelectionChanged
		{
			add
			{
				if (_selectionChanged == null)
					_grid.View.SelectionChanged += OnViewSelectionChanged;
				_selectionChanged += value;
			}
			remove
			{
				_selectionChanged -= value;
				if (_selectionChanged == null)
					_grid.View.SelectionChanged -= OnViewSelectionChanged;
			}
		}

		private void OnViewSelectionChanged(object sender, EventArgs e)
		{
			_selectionChanged?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}
	}
}
