/*
 * Adds a money column whose cells remove dollar signs and commas from the displayed value before
 * editing, so "$1,234.50" opens as "1234.50".
 */
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms.ComponentModel.Com2Interop;

namespace AccountAPI
{
	/// <summary>
	/// Summary description for RallatoEditingMoneyColumn.
	/// </summary>
	public class RallatoEditingMoneyColumn: RallatoEditingColumn
	{
		public RallatoEditingMoneyColumn() : base( new RallatoEditingMoneyCell() )
		{
		}
	}

	public class RallatoEditingMoneyCell : RallatoEditingCell
	{
		public RallatoEditingMoneyCell()
		{
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle
														dataGridViewCellStyle)
		{
			base.InitializeEditingControl (rowIndex, initialFormattedValue, dataGridViewCellStyle);
			RallatoDataGridViewEditingControl textCtrl = this.DataGridView.EditingControl as
				RallatoDataGridViewEditingControl;
			// This replaces the text the base call already set. A non-string formatted value makes
			// the cast throw, and a null value makes the foreach throw.
			textCtrl.Text = StripNonMoneyCharacters((string) initialFormattedValue);
			// The owning column must be a RallatoEditingColumn, or this cast throws.
			textCtrl.MaxInputLength = ((RallatoEditingColumn) this.OwningColumn).MaxInputLength;
		}

		private string StripNonMoneyCharacters(string s)
		{
			// The 20 is only the starting capacity; longer input grows the builder.
			StringBuilder stripped = new StringBuilder(20);

			foreach (char ch in s)
			{
				switch (ch)
				{
					case ('$'):
					case (','):
						continue;
				}

				// default
				stripped.Append(ch);
			}

			return stripped.ToString();
		}
	}
}
