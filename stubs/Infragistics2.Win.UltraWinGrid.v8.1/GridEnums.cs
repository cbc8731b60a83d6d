// Stand-in for Infragistics' UltraWinGrid settings enums (only the members the parts set).
namespace Infragistics.Win.UltraWinGrid
{
	public enum AllowAddNew { Default, No, Yes, TabRepeat, FixedAddRowOnTop, FixedAddRowOnBottom }

	public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }

	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

	public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }

	public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
}
