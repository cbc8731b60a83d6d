using System;
using System.Windows.Forms;
using System.Drawing;

namespace AccountAPI
{
	public class RallatoEditingCell : DataGridViewTextBoxCell
	{
		public RallatoEditingCell()
		{
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle
														dataGridViewCellStyle)
		{
			base.InitializeEditingControl (rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// The grid's editing control must be a RallatoDataGridViewEditingControl, which EditType
			// guarantees for this cell.
			RallatoDataGridViewEditingControl textCtrl = this.DataGridView.EditingControl as RallatoDataGridViewEditingControl;
			textCtrl.Text = (string) initialFormattedValue;
			// The owning column must be a RallatoEditingColumn, or this cast throws.
			textCtrl.MaxInputLength = ((RallatoEditingColumn) this.OwningColumn).MaxInputLength;
		}

		public override Type EditType
		{
			get { return typeof(RallatoDataGridViewEditingControl); }
		}

		public override Type ValueType
		{
			get { return typeof(string); }
		}

		public override object DefaultNewRowValue
		{
			get { return string.Empty; }
		}

		public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds,
			Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded,
			bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
		{
			// add extra white space for the end-<Enter> enter button control
			cellBounds.Width += 50;
			// The edit area reaches 50 pixels past the cell's right edge, so the control can
			// overlap the next column while editing.
			cellClip.Width += 50;
			base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded,
				singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
		}
	}
}
