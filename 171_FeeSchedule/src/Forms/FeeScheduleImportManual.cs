/*
 * Lets the user map an imported table onto a first data row, a procedure column and a fee column.
 * Each Select button switches the grid's selection mode and points EditTarget at a label, and
 * importFileDataGrid_SelectionChanged copies the chosen row index or column name into that label.
 * UpdateErrorProviders runs after every change and enables OK only when no label reads "NA". When
 * the first rows hold a known three-column header, Load presets the mapping to row 0, F1 and F4
 * and lets only the fee column move.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace FeeSchedule.Forms
{
	public partial class FeeScheduleImportManual : Form
	{
		#region Fields
		readonly System.Drawing.Color ReadOnlyColor = System.Drawing.Color.LightGray;
		bool _isRallatoType;
		/// <summary>
		/// Set once IsRallatoDataType has run, so the detection result is cached for the life of
		/// the dialog and later grid changes are not rechecked.
		/// </summary>
		bool _dataChecked;
		#endregion

		#region Properties
		/// <summary>
		/// Label that the next grid selection writes into; null means selection changes only
		/// refresh the error icons.
		/// </summary>
		Label EditTarget { get; set; }

		bool CanProceed
		{
			get
			{
				// firstDataRowLbl starts as "0" in the designer and its button is hidden, so in
				// practice the two column labels decide this.
				return firstDataRowLbl.Text != "NA" && procLbl.Text != "NA" && feeLbl.Text != "NA";
			}
		}

	    bool IsRallatoDataType
		{
			get
			{
		        if (_dataChecked) return _isRallatoType;

                // check the first 5 rows for rallato import type
                bool isRallatoType = false;
		        for (int y = 0; y < 5; y++)
		        {
		            if (y >= importFileDataGrid.Rows.Count) break;
		            DataGridViewRow row = importFileDataGrid.Rows[y];
                    string[] rallatoToCheck = new[] { "Procedure Code", "Abbrev Description", "Description" };
		            // check the first 3 columns for rallato import type
		            int matches = 0;
		            for (int x = 0; x < 3; x++)
		            {
		                if (row.Cells.Count <= x) break;
		                if (row.Cells[x].Value.ToString() != rallatoToCheck[x].ToString())
		                    break;
		                matches++;
		            }
		            // Only a row whose first three cells equal the three headers in order counts;
		            // a row with two cells stops at x = 2 with matches = 2.
		            if (matches == 3)
		            {
		                isRallatoType = true;
		                break;
		            }
		        }

		        _isRallatoType = isRallatoType;
		        _dataChecked = true;

				return _isRallatoType;
			}
		}

		/// <summary>
		/// Row index as text, and grid column names for the two columns; OkBtn_Click closes with OK
		/// only when CanProceed holds, so after OK none of these reads "NA".
		/// </summary>
		public string FirstDataRow { get { return firstDataRowLbl.Text; } }
		public string ProcColID { get { return procLbl.Text; } }
		public string FeeColID { get { return feeLbl.Text; } }
		#endregion

		#region Construction
		public FeeScheduleImportManual()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets the source used for the data grid
		/// </summary>
		/// <param name="ds">Data table containing the imported fee data</param>
		public void SetDataSource(DataTable ds)
		{
			importFileDataGrid.DataSource = ds;

			// A DataGridView refuses FullColumnSelect while any column is sortable, so every
			// column is made NotSortable before SetSelectionMode can switch to column selection.
			foreach (DataGridViewColumn col in importFileDataGrid.Columns)
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		void SetRallatoImportSchema()
		{
			firstDataRowLbl.Text = "0";
			procLbl.Text = "F1";
			feeLbl.Text = "F4";

			selectDataRowBtn.Enabled = false;
			selectProcColBtn.Enabled = false;
			selectFeeColBtn.Enabled = false;

			// Greys the three header columns, which column selection rejects in this layout.
			foreach (DataGridViewRow row in importFileDataGrid.Rows)
			{
				row.Cells[0].Style.BackColor = ReadOnlyColor;
				row.Cells[1].Style.BackColor = ReadOnlyColor;
				row.Cells[2].Style.BackColor = ReadOnlyColor;
			}
		}
		#endregion

		#region Event Handlers
		void UpdateErrorProviders()
		{
			int ErrorCount = 0;

			if (firstDataRowLbl.Text == "NA")
			{
				ep.SetError(selectDataRowBtn, "A data row must be selected");
				++ErrorCount;
			}
			else ep.SetError(selectDataRowBtn, "");

			if (procLbl.Text == "NA")
			{
				ep.SetError(selectProcColBtn, "Select the column which contains the Procedure Codes to be imported");
				++ErrorCount;
			}
			else ep.SetError(selectProcColBtn, "");

			if (feeLbl.Text == "NA")
			{
				ep.SetError(selectFeeColBtn, "Select the column which contains the Fee to be imported");
				++ErrorCount;
			}
			else ep.SetError(selectFeeColBtn, "");

			if (ErrorCount > 0)
			{
				okBtn.Enabled = false;
				return;
			}

			okBtn.Enabled = true;
			return;
		}

		private void AdvanceSelection()
		{
			EditTarget = null;
		}

		private void FeeScheduleImportManual_Load(object sender, EventArgs e)
		{
			importFileDataGrid.ClearSelection();
			importFileDataGrid.Focus();

			// For the known layout the mapping is preset and fee column selection opens at once,
			// with F4 reselected through SetCurrentSelection.
			if (IsRallatoDataType)
			{
				SetRallatoImportSchema();
				SelectFeeColBtn_Click(null, null);
			}

			UpdateErrorProviders();
		}

		private void importFileDataGrid_SelectionChanged(object sender, EventArgs e)
		{
			if (EditTarget != null)
			{
				bool rallatoError = false;
				bool nextStep = false;
				if (importFileDataGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
				{
					EditTarget.Text = importFileDataGrid.SelectedRows[0].Index.ToString();
				}
				else if (importFileDataGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
				{
					if (!IsRallatoDataType)
					{
						EditTarget.Text = importFileDataGrid.SelectedColumns[0].Name;
					}
					else
					{
						// Columns 0 to 2 hold the fixed header fields: clicking index 1 sets
						// rallatoError, while a column at index 5 writes its name into feeLbl.
						if (importFileDataGrid.SelectedColumns[0].Index > 2)
						{
							EditTarget.Text = importFileDataGrid.SelectedColumns[0].Name;
							nextStep = true;
						}
						else
						{
							rallatoError = true;
						}
					}
				}
				// The handler is detached while the selection is restored or the grid disabled, so
				// those changes do not re-enter this method.
				DisableSelectionChangedEvents();
				if (rallatoError)
				{
					System.Media.SystemSounds.Asterisk.Play();
					SetCurrentSelection();
				}
				else
				{
					// In the known layout nextStep keeps the grid enabled and EditTarget on
					// feeLbl, so the user can keep choosing; otherwise one pick ends the step.
					if (!nextStep)
					{
						importFileDataGrid.Enabled = false;
						AdvanceSelection();
					}
				}
				EnableSelectionChangedEvents();
			}

			UpdateErrorProviders();
		}

		private void EnableSelectionChangedEvents()
		{
			// Each Enable must follow one Disable; an extra += would make the handler run twice
			// per event.
			importFileDataGrid.SelectionChanged += importFileDataGrid_SelectionChanged;
		}

		private void DisableSelectionChangedEvents()
		{
			importFileDataGrid.SelectionChanged -= importFileDataGrid_SelectionChanged;
		}

		private void SelectHeaderBtn_Click(object sender, EventArgs e)
		{
			SetSelectionMode(DataGridViewSelectionMode.FullRowSelect, firstDataRowLbl);
			importFileDataGrid.Focus();
		}

		private void SelectProcColBtn_Click(object sender, EventArgs e)
		{
			SetSelectionMode(DataGridViewSelectionMode.FullColumnSelect, procLbl);
			importFileDataGrid.Focus();
		}

		private void SelectFeeColBtn_Click(object sender, EventArgs e)
		{
			SetSelectionMode(DataGridViewSelectionMode.FullColumnSelect, feeLbl);
			importFileDataGrid.Focus();
		}

		private void SetSelectionMode(DataGridViewSelectionMode mode, Label updLabel)
		{
			// Changing the mode and current cell raises SelectionChanged; detaching first stops
			// that from overwriting the label before the user picks.
			DisableSelectionChangedEvents();
			importFileDataGrid.Enabled = true;
			importFileDataGrid.SelectionMode = mode;
			EditTarget = updLabel;
			SetCurrentSelection();
			EnableSelectionChangedEvents();
		}

		private void SetCurrentSelection()
		{
			// A "NA" label leaves the grid's selection as is; otherwise the stored value is
			// reselected so the current pick shows.
			if (EditTarget.Text != "NA")
			{
				switch (importFileDataGrid.SelectionMode)
				{
					case DataGridViewSelectionMode.FullRowSelect:
						int Index;
						if (int.TryParse(EditTarget.Text, out Index)) importFileDataGrid.CurrentCell = importFileDataGrid.Rows[Index].Cells[0];
						else importFileDataGrid.ClearSelection();
						break;
					case DataGridViewSelectionMode.FullColumnSelect:
						// Uses row 0 of the named column, so this needs at least one row.
						if (EditTarget.Text != "NA") importFileDataGrid.CurrentCell = importFileDataGrid.Rows[0].Cells[EditTarget.Text];
						else importFileDataGrid.ClearSelection();
						break;
				}
			}
		}

	    
	    private void OkBtn_Click(object sender, EventArgs e)
		{
			if (!CanProceed)
			{
				MessageBox.Show("All fields are required before you can proceed", "Fee Schedule Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}
		#endregion
	}
}
