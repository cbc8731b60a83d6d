// Stand-in for Welvavel's event and delegate types, as its callers use them.
using System;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

	public delegate void SortDelegate(OLVColumn column, SortOrder order);

	public partial class CellEditEventArgs : EventArgs
	{
		public CellEditEventArgs(OLVColumn column, object rowObject, object value)
		{
			Column = column;
			RowObject = rowObject;
			Value = value;
			NewValue = value;
		}

		public OLVColumn Column { get; }
		public object RowObject { get; }
		public object Value { get; }
		public object NewValue { get; set; }
		public bool Cancel { get; set; }
	}

	public class ItemsChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Which keys move the cell editor; the stand-in list has no cell editor of its own.
	/// </summary>
	public class CellEditKeyEngine
	{
	}
}
