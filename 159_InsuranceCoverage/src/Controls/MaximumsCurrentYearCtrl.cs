/*
 * Shows and edits a plan's current-year coverage maximums, reusing the deductibles grid, buttons
 * and helpers of its base class with maximum headings and tooltips. Bind stores the view model,
 * loads CurrentYearMaximumsForCarrier into the grid and subscribes to view model changes, which
 * then reload the rows or refresh the button states. The edit handlers split a cell edit into
 * stages. Starting builds a text editor for the column and sets CurrentYearMaximumEditInProgress.
 * Validating can reject the entry or undo the edit. Finishing writes the value into the row object
 * and passes the row to AddItem. Finished clears the progress flag and raises EditFinished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Helper;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core;
using InsuranceCoverage.ViewModels;
using Rallato.Common;

namespace InsuranceCoverage.Controls
{
    /// <summary>
    /// Flat Annual/Lifetime maximum, Individual or Family maximum, Combined In/Out of Network maximum.
    /// </summary>
    public class MaximumsCurrentYearCtrl : DeductiblesCurrentYearCtrl
    {
        private System.ComponentModel.IContainer components;

        #region Events

        /// <summary>
        /// Raised when editing is finished on this control.
        /// </summary>
        public event EventHandler<EventArgs> EditFinished;

        #endregion //Events

        /// <summary>
        /// The view mode and column setup run before rows are loaded, and button states are
        /// computed last, from the bound view model. Each call adds another PropertyChanged
        /// subscription.
        /// </summary>
        public override void Bind(IInsuranceMaxAndDedViewModel viewModel)
        {
            _viewModel = viewModel;
            SetUpViewMode();
            HideMetColumnsIfInCarrierMode();
            UpdateColumnHeaderTextIfInformationOnly();
            // Clearing first keeps rows from an earlier bind out of the grid.
            currentYearWelvavelControl.ClearObjects();
            currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearMaximumsForCarrier);
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.SetEditButtonEnabledState();
        }

        /// <summary>
        /// Only two property names matter: edit progress refreshes the buttons, and a changed
        /// maximum list reloads the grid from CurrentYearMaximumsForCarrier.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentYearMaximumEditInProgress":
                    this.SetEditButtonEnabledState();
                    break;
                case "CurrentYearMaximums":
                    currentYearWelvavelControl.ClearObjects();
                    currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearMaximumsForCarrier);
                    break;
                default:
                    break;
            }
        }
        
        #region "Constructors"

        public MaximumsCurrentYearCtrl()
        {
            this.InitializeComponent();

            // Headings replace the deductible labels of the base grid with maximum wording.
            this.descriptionColumn.Text = "Maximums";
            this.individualAnnualMetColumn.Text = "Individual Annual Used";
            this.individualAnnualRequiredColumn.Text = "Individual Annual Benefit";
            this.individualLifetimeMetColumn.Text = "Individual Lifetime Used";
            this.individualLifetimeRequiredColumn.Text = "Individual Lifetime Benefit";
            this.familyAnnualMetColumn.Text = "Family Annual Used";
            this.familyAnnualRequiredColumn.Text = "Family Annual Benefit";

            // Keeps the view model's selected maximum in step with the grid selection.
            currentYearWelvavelControl.SelectedIndexChanged += this.CurrentYearWelvavelControl_SelectedIndexChanged;

            currentYearWelvavelControl.UseTempTextBoxForCellEditting = false;

            this.InitTooltips();
            TurnOffColumnHeaderMenuOnRightClick(currentYearWelvavelControl);
        }

        #endregion //Constructors

        private void CurrentYearWelvavelControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast yields null when nothing is selected, and the button states are then
            // recomputed from that null selection.
            _viewModel.SelectedCurrentYearMaximum = currentYearWelvavelControl.SelectedObject as InsPlanCoverageMaximumAmounts;
            this.SetEditButtonEnabledState();
        }

        protected override void InitTooltips()
        {
            this.InitTooltipSettings();
            _toolTip.SetToolTip(this.AddDeductiblesBtn, "Add new Maximum type (Alt + A)");
            _toolTip.SetToolTip(this.EditDeductiblesBtn, "Edit Maximum (Alt + E)");
            _toolTip.SetToolTip(this.DeleteDeductiblesBtn, "Delete selected Maximum type and all amounts (Alt + D)");
            this.descriptionColumn.ToolTipText = "Maximums (Alt + X)";
            
        }

        /// <summary>
        /// Edit and Delete also need their own view model flags; Add needs only edit mode.
        /// </summary>
        protected override void SetEditButtonEnabledState()
        {
            this.EditDeductiblesBtn.Enabled = _viewModel.CurrentYearMaximumTabEditButtonEnabled && _viewModel.IsEditMode;
            this.DeleteDeductiblesBtn.Enabled = _viewModel.CurrentYearMaximumTabDeleteButtonEnabled && _viewModel.IsEditMode;
            this.AddDeductiblesBtn.Enabled = _viewModel.IsEditMode;
        }

        /// <summary>
        /// Clears the cancel flag left from any earlier edit and marks an edit in progress before
        /// building the editor.
        /// </summary>
        protected override void CurrentYearWelvavelControl_CellEditStarting(object sender, EventArgs e)
        {
            _cancelKeyWasPressed = false;
            _viewModel.CurrentYearMaximumEditInProgress = true;
            var args = e as CellEditEventArgs;
            (args.Control as TextBox).MaxLength = 14;

            try
            {
                // first ensure the event is for the Welvavel Control 
                CellEditEventArgs cell = e as CellEditEventArgs;
                if (cell != null)
                {
                    Control control;

                    switch (cell.Column.AspectName)
                    {
                        // Permanent and legacy rows keep their description: editing is redirected
                        // and no editor is supplied. With Shift held it moves back to column 6 of
                        // the previous row, or to column 1 on the first row; without Shift it
                        // moves to column 1 of the same row.
                        case "Description":
                            var rowObj = (InsPlanCoverageMaximumAmounts)cell.RowObject;
                            if (rowObj.IsPermanent || rowObj.IsLegacy)
                            {
                                if (Control.ModifierKeys == Keys.Shift)
                                {
                                    if (cell.ListViewItem.Index == 0)
                                    {
                                        currentYearWelvavelControl.EditSubItem(cell.ListViewItem, 1);
                                    }
                                    else
                                    {
                                        var previousItem = currentYearWelvavelControl.GetPreviousItem(cell.ListViewItem);
                                        currentYearWelvavelControl.EditSubItem(previousItem, 6);
                                    }

                                    return;
                                }
                            }
                            if (rowObj.IsPermanent || rowObj.IsLegacy)
                            {
                                currentYearWelvavelControl.EditSubItem(cell.ListViewItem, 1);
                                return;
                            }

                            cell.AutoDispose = false;

                            // Editable descriptions get a 14-character text box filtered by
                            // SpecialCharacter_KeyPress and Control_PreviewKeyDown, filled with
                            // the current value, or left empty when that value is null.
                            control = new System.Windows.Forms.TextBox();
                            control.KeyPress += SpecialCharacter_KeyPress;
                            control.PreviewKeyDown += Control_PreviewKeyDown;
                            ((TextBox)control).MaxLength = 14;

                            control.Text = cell.Value != null ? cell.Value.ToString() : string.Empty;
                            break;
                        // All six amount columns share a 9-character text box filtered by
                        // Numeric_KeyPress and shown with two decimals, e.g. 1500 as 1500.00.
                        case "IndividualAnnualRequired":
                        case "IndividualAnnualMet":
                        case "IndividualLifetimeRequired":
                        case "IndividualLifetimeMet":
                        case "FamilyAnnualRequired":
                        case "FamilyAnnualMet":
                            var numericControl = new TextBox();
                            // With shortcuts off, clipboard paste is blocked, so text enters only
                            // through the key filter.
                            numericControl.ShortcutsEnabled = false;
                            numericControl.MaxLength = 9;
                            numericControl.KeyPress += Numeric_KeyPress;

                            if (string.IsNullOrWhiteSpace(Convert.ToDecimal(cell.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)))
                            {
                                numericControl.Text = "0.00";
                            }
                            else
                            {
                                numericControl.Text = string.Format("{0:0.00}", cell.Value);
                            }
                            control = numericControl;
                            break;
                        default:
                            control = new System.Windows.Forms.TextBox();
                            break;
                    }

                    // The editor is sized to the cell before it is handed to the grid.
                    control.Bounds = cell.CellBounds;
                    cell.Control = control;
                }
            }
            catch (Exception exception)
            {
                // A failure while building the editor is only written to the console.
                Console.WriteLine("Exception: " + exception.Message);
            }
         }

        /// <summary>
        /// A cancel key recorded earlier makes the view model undo the edit instead of validating
        /// it, and the flag is reset for the next edit.
        /// </summary>
        protected override void currentYearWelvavelControl_CellEditValidating(object sender, EventArgs e)
        {
            if (_cancelKeyWasPressed)
            {
                _viewModel.HandleViewCancel();
                _cancelKeyWasPressed = false;
                return;
            }

            var cell = e as CellEditEventArgs;
            if (cell != null)
            {
                // A true result from ValidateCellEntry rejects the entry: the edit is marked
                // cancelled and focus returns to the editor.
                if (_viewModel.ValidateCellEntry(cell.Column.AspectName, cell.Value, cell.NewValue, false))
                {
                    cell.Cancel = true;
                    cell.Control.Focus();
                }
            }
        }

        /// <summary>
        /// Each value goes into both the row object and e.NewValue, so the grid shows the same
        /// formatted value the row now holds.
        /// </summary>
        protected override void currentYearWelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e != null)
            {
                var cell = e;
                var maxAmounts = (InsPlanCoverageMaximumAmounts)e.RowObject;

                switch (cell.Column.AspectName)
                {
                    case "IndividualAnnualRequired":
                        e.NewValue = maxAmounts.IndividualAnnualRequired = FormatDecimalValue(cell);
                        break;
                    case "IndividualAnnualMet":
                        // Individual annual used also shifts the lifetime and family used totals;
                        // see UpdateIndividualAnnualMet.
                        UpdateIndividualAnnualMet(cell, maxAmounts);
                        e.NewValue = maxAmounts.IndividualAnnualMet;
                        break;
                    case "IndividualLifetimeRequired":
                        e.NewValue = maxAmounts.IndividualLifetimeRequired = FormatDecimalValue(cell);
                        break;
                    case "IndividualLifetimeMet":
                        e.NewValue = maxAmounts.IndividualLifetimeMet = FormatDecimalValue(cell);
                        break;
                    case "FamilyAnnualRequired":
                        e.NewValue = maxAmounts.FamilyAnnualRequired = FormatDecimalValue(cell);
                        break;
                    case "FamilyAnnualMet":
                        e.NewValue = maxAmounts.FamilyAnnualMet = FormatDecimalValue(cell);
                        break;
                    // Legacy descriptions are never changed. A cancelled edit on a row whose
                    // description is still blank removes that row through CancelItem, reloads the
                    // grid, ends edit progress and selects the first row. An accepted edit renames
                    // the row only when the new text is non-blank and ordinally different.
                    case "Description":
                        if(maxAmounts.IsLegacy)
                        {
                            cell.Cancel = true;
                            return;
                        }
                        if (cell.Cancel)
                        {
                            if (string.IsNullOrWhiteSpace((string)cell.Value))
                            {
                                _viewModel.CancelItem(cell.RowObject as InsPlanCoverageMaximumAmounts);
                                currentYearWelvavelControl.ClearObjects();
                                currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearMaximumsForCarrier);
                                _viewModel.CurrentYearMaximumEditInProgress = false;
                                currentYearWelvavelControl.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace((string)cell.NewValue) &&
                                string.CompareOrdinal(maxAmounts.Description, (string)cell.NewValue) != 0)
                            {
                                maxAmounts.Description = (string)cell.NewValue;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Every edit not cancelled, for any column and even with an unchanged value,
                // passes the row to AddItem.
                if (cell.Cancel == false)
                {
                    _viewModel.AddItem(maxAmounts);
                }
            }
        }

        /// <summary>
        /// Moves the related totals by the same change. E.g. annual 200, lifetime 500, family 300,
        /// new value 150: difference -50 gives lifetime 450 and family 250. A total that would drop
        /// below zero is clamped, e.g. family 100 with difference -200 ends at 0.
        /// </summary>
        private static void UpdateIndividualAnnualMet(CellEditEventArgs cell, InsPlanCoverageMaximumAmounts maxAmounts)
        {
            var newValue = FormatDecimalValue(cell);
            var difference = (newValue - maxAmounts.IndividualAnnualMet);
            maxAmounts.IndividualAnnualMet = newValue;
            maxAmounts.IndividualLifetimeMet += difference;
            maxAmounts.FamilyAnnualMet += difference;

            if (maxAmounts.IndividualLifetimeMet < 0)
            {
                maxAmounts.IndividualLifetimeMet = 0;
            }

            if (maxAmounts.FamilyAnnualMet < 0)
            {
                maxAmounts.FamilyAnnualMet = 0;
            }
        }

        /// <summary>
        /// Ends edit progress, which refreshes the buttons through the PropertyChanged handler if
        /// the view model raises that change, then forwards the edit arguments to EditFinished
        /// subscribers.
        /// </summary>
        protected override void currentYearWelvavelControl_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (sender == null || e == null)
                return;

            _viewModel.CurrentYearMaximumEditInProgress = false;

            // raise the event
            EditFinished?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.currentYearWelvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MaximumsCurrentYearCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "MaximumsCurrentYearCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.currentYearWelvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }

}
