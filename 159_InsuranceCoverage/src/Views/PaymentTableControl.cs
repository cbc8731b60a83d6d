#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Selection;
using Brivino.Gui.Mvvm.WinForms;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

#endregion

namespace InsuranceCoverage.Views
{
    public partial class PaymentTableControl : UserControl
    {
        #region Private Members

        /// <summary>
        ///  Value of the bound view model
        /// </summary>
        private IPaymentTableViewModel _viewModel;

        /// <summary>
        /// Selection tree control that is bound to the data source
        /// </summary>
        private DropMenuSelectionTreeControl _dropMenuSelectionTree;

        #endregion

        #region Constructor
        public PaymentTableControl()
        {
            InitializeComponent();
            welvavelControl.UseTempTextBoxForCellEditting = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///  Bind the UI elements in this control to the view model that it is supposed to be displaying
        /// </summary>
        /// <param name="viewModel">Value of the bound view model</param>
        public void Bind(IPaymentTableViewModel viewModel)
        {
            // Unsubscribe from the previous view model first. Otherwise its Entries changes would
            // keep rebuilding this list after a new model is bound.
            if(_viewModel != null)
            {
                _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
            _viewModel = viewModel;
            if(_viewModel != null)
            {
                _viewModel.PropertyChanged += ViewModel_PropertyChanged;
                // Changing the view model's Title, headers, IsOutOfNetwork or IsEditMode after
                // Bind does not update these controls. Only a change to Entries is handled, so
                // call Bind again to pick those up.
                labelPaymentTableLbl.Text = _viewModel.Title;
                olvColumnFee.Text = _viewModel.FeeColumnHeader;
                olvColumnAllowedAmount.Text = _viewModel.AllowedColumnHeader;
                labelPaymentTable.Text = _viewModel.PaymentTableActionsHeader;
                labelAllowedAmounts.Text = _viewModel.AllowedAmountActionsHeader;
                labelCopyFeesFromInsPlan.Text = _viewModel.CopyFromText;
                labelCopyAllowedAmountsFromInsPlan.Text = _viewModel.CopyFromText;

                // The carrier and in-network buttons share a spot in the panel, so exactly one of
                // each pair is visible. Out-of-network plans copy from the in-network table and
                // all others copy from the carrier.
                buttonCopyFeesFromCarrier.Visible = !_viewModel.IsOutOfNetwork;
                buttonCopyFeesFromInNetworkTable.Visible = _viewModel.IsOutOfNetwork;
                buttonCopyAllowedAmountsFromCarrier.Visible = !_viewModel.IsOutOfNetwork;
                buttonCopyAllowedAmountsFromInNetworkTable.Visible = _viewModel.IsOutOfNetwork;

                // Each Bind builds a new code editor, so the previous one is disposed here. The
                // list never disposes it because CellEditStarting sets AutoDispose to false.
                _dropMenuSelectionTree?.Dispose();
                // MaxLength caps typed codes at 9 characters. The control's own validation is off
                // because codes are resolved in CellEditValidating instead.
                _dropMenuSelectionTree =
                    new DropMenuSelectionTreeControl()
                    {
                        DropMinimumSize = new Size(250, 21),
                        MaxLength = 9,
                        CloseMenuOnDoubleClick = true,
                        DoesValidation = false
                    };

                // Load the procedure data
                _dropMenuSelectionTree.SetDataSource(_viewModel.ProcedureCodes.Cast<object>().ToList(), "ADACode", "Category", "DisplayDescription", null);

                // Load our entries
                AssignEntries();

                //Bind the "Copy From Fee Schedule" dropdown
                selectFeeScheduleDropMenu.ViewModel = _viewModel.PaidFeeSheduleViewModel;
                // These settings override the designer defaults, which allow the unnamed option
                // and multiple selection. A single schedule is needed as the copy source.
                selectFeeScheduleDropMenu.HideUnnamedOption = true;
                selectFeeScheduleDropMenu.MultiSelect = false;

                //Bind the "Copy From Fee Schedule for Allowed Amounts" dropdown
                selectAllowedAmountFeeScheduleDropMenu.ViewModel = _viewModel.AllowedFeeScheduleViewModel;
                // Same override as the paid-amount dropdown, so a single schedule is chosen for
                // allowed amounts.
                selectAllowedAmountFeeScheduleDropMenu.HideUnnamedOption = true;
                selectAllowedAmountFeeScheduleDropMenu.MultiSelect = false;

                // Apply our view mode states
                ApplyViewModeStates();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies the appropriate states based on the view mode
        /// </summary>
        private void ApplyViewModeStates()
        {
            // Column editability is read once here. A later IsEditMode change only reaches the
            // bound buttons, not the columns.
            bool isEditMode = _viewModel.IsEditMode;
            
            //changes edit mode allow edit for all of the cells
            olvColumnAdaCode.IsEditable = isEditMode;
            olvColumnFee.IsEditable = isEditMode;
            olvColumnAllowedAmount.IsEditable = isEditMode;

            //can be set if must be enabled
            BindingHelper.CreateBinding(addButton.DataBindings, "Enabled", _viewModel, "AddButtonEnabled");
            BindingHelper.CreateBinding(editButton.DataBindings, "Enabled", _viewModel, "EditButtonEnabled");
            BindingHelper.CreateBinding(deleteButton.DataBindings, "Enabled", _viewModel, "DeleteButtonEnabled");
            BindingHelper.CreateBinding(clearButton.DataBindings, "Enabled", _viewModel, "ClearButtonEnabled");
            BindingHelper.CreateBinding(clearButtonClearPaidColumn.DataBindings, "Enabled", _viewModel, "ClearFeesButtonEnabled");

            BindingHelper.CreateBinding(selectFeeScheduleDropMenu.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyFeesFromCarrier.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyFeesFromInNetworkTable.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyFromFee.DataBindings, "Enabled", _viewModel, "IsEditMode");
            
            BindingHelper.CreateBinding(clearButtonClearAllowedAmounts.DataBindings, "Enabled", _viewModel, "ClearAllowedButtonEnabled");

            BindingHelper.CreateBinding(selectAllowedAmountFeeScheduleDropMenu.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyAllowedAmountsFromCarrier.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyAllowedAmountsFromInNetworkTable.DataBindings, "Enabled", _viewModel, "IsEditMode");
            BindingHelper.CreateBinding(buttonCopyFromAllowedAmount.DataBindings, "Enabled", _viewModel, "IsEditMode");
        }

        /// <summary>
        ///  View model properties changed event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != null && e != null)
            {
                switch (e.PropertyName)
                {
                    case nameof(IPaymentTableViewModel.Entries):
                        // Something in the table changed
                        AssignEntries();
                        break;
                }
            }
        }

        /// <summary>
        ///  Clears out the list view and re-adds the entries back in
        /// </summary>
        private void AssignEntries()
        {
            // The list is rebuilt from scratch, so it always mirrors Entries in the view model's
            // order.
            welvavelControl.ClearObjects();
            welvavelControl.AddObjects(_viewModel.Entries);
            // Passing null asks the view model for every item that needs redrawing, not just one
            // row.
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Handles the add button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void AddButton_Click(object sender, EventArgs e)
        {
            // The view model creates and owns the new entry; the list only displays it.
            PaymentTableEntry PaymentTableEntry = _viewModel?.Add();

            // Insert the new PaymentTableEntry right after the currently selected PaymentTableEntry
            welvavelControl.InsertObjectsAt(welvavelControl.SelectedIndex + 1, new PaymentTableEntry[] { PaymentTableEntry });
            welvavelControl.EnsureModelVisible(PaymentTableEntry);

            // Now go into edit mode with the PaymentTableEntry
            welvavelControl.EditSubItem(welvavelControl.GetItemFromObject(PaymentTableEntry), 0);
        }

        /// <summary>
        /// Handles the edit button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void EditButton_Click(object sender, EventArgs e)
        {
            welvavelControl.EditSubItem(welvavelControl.SelectedItem, 0);
        }

        /// <summary>
        /// Handles the delete button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // The view model decides which entries to remove and returns them. Null means nothing
            // was deleted and the list is left as is.
            List<PaymentTableEntry> deletedEntries = _viewModel?.Delete();

            if (deletedEntries != null)
            {
                welvavelControl.RemoveObjects(deletedEntries);
                RefreshUpdatedObjects(null);
            }
        }

        /// <summary>
        /// Handles the clear button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            // The list is emptied only when the view model reports that it cleared its entries.
            if (_viewModel.Clear())
            {
                welvavelControl.ClearObjects();
                RefreshUpdatedObjects(null);
            }
        }

        /// <summary>
        /// Handles the clear fees button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ClearFeesButton_Click(object sender, EventArgs e)
        {
            // Rows stay in place; only redraw when the view model reports that paid amounts
            // changed.
            if (_viewModel.ClearFees())
            {
                RefreshUpdatedObjects(null);
            }
        }
        /// <summary>
        /// Handles the clear allowed amounts button being clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ClearAllowedAmountsButton_Click(object sender, EventArgs e)
        {
            if (_viewModel.ClearAllowedAmounts())
            {
                RefreshUpdatedObjects(null);
            }
        }
        /// <summary>
        /// A row object refreshes around that entry, and null covers the whole table. Either way,
        /// the view model chooses which items to redraw.
        /// </summary>
        private void RefreshUpdatedObjects(object updateMe)
        {
            foreach (object itemToRefresh in _viewModel.Update(updateMe))
            {
                welvavelControl.RefreshItem(itemToRefresh);
            }
        }

        /// <summary>
        /// Fires when the copy paid fees from copy button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyPaidFromCarrier_Click(object sender, EventArgs e)
        {
            // false targets the Paid column and true targets the Allowed column. The in-network
            // copy uses the same flag.
            _viewModel.CopyFromCarrier(false);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the copy allowed fees from copy button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyAllowedFromCarrier_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromCarrier(true);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the copy paid from fee button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyPaidFromFee_Click(object sender, EventArgs e)
        {
            // The second flag picks the column: false for Paid, true for Allowed. The first flag
            // is true only for the calculate button.
            _viewModel.CopyFromFeeSchedule(false, false);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the copy allowed amounts from fee button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyAllowedFromFee_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromFeeSchedule(false, true);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the copy paid from in-network button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyPaidFromInNetwork_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromInNetworkTable(false);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the copy allowed amounts from in-network button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyAllowedFromInNetwork_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromInNetworkTable(true);
            RefreshUpdatedObjects(null);
        }

        /// <summary>
        /// Fires when the selection for the list has changed, calls back into the view model to update the selection state
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void WelvavelControl_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (sender != null && e != null)
            {
                // A copied list is handed over, so the view model never holds the list control's
                // live selection collection.
                _viewModel.Selected = welvavelControl.SelectedObjects.Cast<object>().ToList();
            }
        }

        /// <summary>
        /// Fires when a cell goes into edit mode
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
        {
            if(sender != null && e != null)
            {
                if (e.Column == olvColumnAdaCode)
                {
                    // Codes are matched case-insensitively, so a stored "d0120" still selects the
                    // "D0120" entry in the tree.
                    ProcedureCode selectedProcedureCode = _viewModel.ProcedureCodes.FirstOrDefault((pc) => string.Compare(pc.ADACode, (string)e.Value, true) == 0);
                    _dropMenuSelectionTree.SelectedValue = selectedProcedureCode;

                    // If the stored code matches no procedure, the raw text is kept so free-typed
                    // codes are not blanked when editing starts.
                    if(_dropMenuSelectionTree.SelectedValue == null)
                    {
                        _dropMenuSelectionTree.Text = Convert.ToString(e.Column.GetValue(e.RowObject));
                    }

                    _dropMenuSelectionTree.Bounds = e.CellBounds;
                    e.Control = _dropMenuSelectionTree;
                    // The same editor is reused for every code edit, so the list must not dispose
                    // it when an edit ends.
                    e.AutoDispose = false;
                }
                else if(e.Column == olvColumnFee || e.Column == olvColumnAllowedAmount)
                {
                    // Amounts are nullable. An empty amount opens as empty text rather than 0.
                    decimal? value = (decimal?)e.Column.GetValue(e.RowObject);

                    // Restricts typing in the amount editor to digits and currency characters.
                    e.Control.KeyPress += Control_KeyPress;
                    e.Control.Text = value?.ToString();
                    e.Control.Bounds = e.CellBounds;
                }
            }
        }

        /// <summary>
        /// Bound to active control being edited on a cell, ensures only input of appropriate character types
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allow currency formatting input
            if (e.KeyChar != ',' && e.KeyChar != '.' && e.KeyChar != '$')
            {
                // By setting Handled to true, the key-press gets eaten and never reaches the combobox
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            }
        }

        /// <summary>
        /// Fires immediately prior to validating the input, ensures that if the ADA code is in complete when the edit is finished, we reset it to something valid
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void WelvavelControl_CellEditValidating(object sender, CellEditEventArgs e)
        {
            if(sender != null && e != null)
            {
                if(e.Column == olvColumnAdaCode)
                {
                    // Setting SelectedValue to null can reset the editor text. The typed text is
                    // saved so an unmatched code survives validation.
                    var oldText = _dropMenuSelectionTree.Text;

                    // Ensure that whatever we have is resolved by the SelectedValue logic 
                    _dropMenuSelectionTree.SelectedValue = _viewModel.ProcedureCodes.FirstOrDefault((pc) => string.Compare(pc.ADACode, _dropMenuSelectionTree.Text, StringComparison.OrdinalIgnoreCase) == 0);
                    // With no match, the user's text is put back and later committed as is,
                    // leaving the row for IsValid to flag.
                    if(_dropMenuSelectionTree.SelectedValue == null)
                    {
                        _dropMenuSelectionTree.Text = oldText;
                    }
                }
            }
        }

        /// <summary>
        /// Fires when the cell has finished editting, used to commit the edit in to the cell
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void WelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if(sender != null && e != null && !e.Cancel)
            {
                if(e.Column == olvColumnAdaCode)
                {
                    ProcedureCode selectedProcedureCode = _dropMenuSelectionTree.SelectedValue as ProcedureCode;
                    // The trimmed typed text is stored as the code even without a match. In that
                    // case the description becomes empty.
                    e.NewValue = _dropMenuSelectionTree.ComboText.Trim();
                    olvColumnAdaCode.PutValue(e.RowObject, e.NewValue);
                    olvColumnDescription.PutValue(e.RowObject, selectedProcedureCode?.Description ?? string.Empty);
                }
                else if(e.Column == olvColumnFee || e.Column == olvColumnAllowedAmount)
                {
                    // '$' is removed and the rest parsed with the current culture. For example,
                    // "$1,250.50" becomes 1250.50. Empty or unparseable text stores null, which
                    // clears the amount.
                    if (decimal.TryParse(e.Control.Text.Replace("$", string.Empty), out decimal value))
                    {
                        e.Column.PutValue(e.RowObject, value);
                    }
                    else
                    {
                        e.Column.PutValue(e.RowObject, null);
                    }
                }
                // Redraws the edited row, plus whatever else the view model reports, so validity
                // colouring updates at once.
                RefreshUpdatedObjects(e.RowObject);
            }
        }

        /// <summary>
        /// Fires when the control is going to present a row in the list, used to highlight invalid items
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void welvavelControl_FormatRow(object sender, FormatRowEventArgs e)
        {
            if(sender != null && e != null)
            {
                if(e.Model is PaymentTableEntry PaymentTableEntry)
                {
                    // Row colour tracks IsValid on every format pass. Invalid rows turn LightCoral
                    // and the rest go back to White.
                    e.Item.BackColor = PaymentTableEntry.IsValid ? Color.White : Color.LightCoral;
                }
            }
        }

        /// <summary>
        /// Fires when the tooltip is shown or refreshed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void WelvavelControl_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            // Invalid rows show the view model's error text as a warning tooltip.
            if(e.Model is PaymentTableEntry PaymentTableEntry && !PaymentTableEntry.IsValid)
            {
                e.Text = _viewModel.GetErrorText(PaymentTableEntry);
                e.Title = "Warning";
                e.StandardIcon = ToolTipControl.StandardIcons.Warning;
            }
            else
            {
                // Reset tooltip 
                e.Text = Convert.ToString(e.Column.GetValue(e.Model));
            }
        }

        /// <summary>
        /// Fires when the calculate button is clicked, calls in to the view model
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void buttonCalc_Click(object sender, EventArgs e)
        {
            // The first flag is true only here, the "Using Coverage%" calculation, and it always
            // targets the Paid column.
            _viewModel.CopyFromFeeSchedule(true, false);
            RefreshUpdatedObjects(null);
        }
        #endregion
    }
}
