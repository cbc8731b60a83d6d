/*
 * Shows a plan's previous-year coverage maximums in the previous-year grid of its deductibles base
 * class, with maximum headings, a single Edit button and tooltips. Bind loads
 * PreviousYearMaximumsForCarrier and subscribes to view model changes, and a change to either the
 * previous-year or current-year maximums reloads the grid. The grid selection is mirrored into
 * SelectedPreviousYearMaximum. After an edit that is not cancelled, that selected row is passed to
 * AddItem and EditFinished is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Helper;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Controls
{
    /// <summary>
    /// read only lifetime maximum
    /// </summary>
    public class MaximumsPreviousYearCtrl : DeductiblesPreviousYearCtrl
    {
        private System.ComponentModel.IContainer components;

        #region Events

        /// <summary>
        /// Raised when editing is finished on this control.
        /// </summary>
        public event EventHandler<EventArgs> EditFinished;

        #endregion //Events

        #region Public Methods

        /// <summary>
        /// Assigns the ViewModel to this view.
        /// </summary>
        /// <param name="viewModel">The viewModel this view will be bound to.</param>
        public override void Bind(IInsuranceMaxAndDedViewModel viewModel)
        {
            _viewModel = viewModel;
            // Setup runs before rows are loaded, and button states follow the loaded view model;
            // the tooltip handler is attached on each call.
            SetupViewMode();
            HideMetColumnsIfInCarrierMode();
            UpdateColumnHeaderTextIfInformationOnly();
            previousYearWelvavelControl.ClearObjects();
            previousYearWelvavelControl.AddObjects(_viewModel.PreviousYearMaximumsForCarrier);
            this.SetEditButtonEnabledState();
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            previousYearWelvavelControl.CellToolTipShowing += previousYearDeductiblesWelvavelControl_CellToolTipShowing;
        }

        #endregion //Public Methods

        #region "Construtors"

        public MaximumsPreviousYearCtrl()
        {
            this.InitializeComponent();
            previousYearWelvavelControl.UseTempTextBoxForCellEditting = false;
            // Headings replace the deductible labels of the base grid with maximum wording.
            this.descriptionColumn.Text = "Maximums";
            this.individualAnnualRequiredColumn.Text = "Individual Annual Benefit";
            this.individualAnnualMetColumn.Text = "Individual Annual Used";
            this.familyAnnualRequiredColumn.Text = "Family Annual Benefit";
            this.familyAnnualMetColumn.Text = "Family Annual Used";
            this.InitTooltips();

            TurnOffColumnHeaderMenuOnRightClick(previousYearWelvavelControl);
        }
        #endregion

        protected override void previousYearDeductiblesWelvavelControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast yields null when nothing is selected; the Edit button is then
            // recomputed.
            _viewModel.SelectedPreviousYearMaximum = previousYearWelvavelControl.SelectedObject as InsPlanCoverageMaximumAmounts;
            this.SetEditButtonEnabledState();
        }

        protected override void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A current-year change reloads this grid too, from the previous-year list.
                case "PreviousYearMaximums":
                case "CurrentYearMaximums":
                    previousYearWelvavelControl.ClearObjects();
                    previousYearWelvavelControl.AddObjects(_viewModel.PreviousYearMaximumsForCarrier);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only Edit exists here, and it needs both the view model flag and edit mode.
        /// </summary>
        protected override void SetEditButtonEnabledState()
        {
            this.EditBtn.Enabled = _viewModel.PreviousYearMaximumTabEditButtonEnabled && _viewModel.IsEditMode;
        }
        #region "event handling"

        /// <summary>
        /// Only the annual and family used amounts are written back to the row. Legacy rows cancel
        /// edits of the Deductibles column.
        /// </summary>
        protected override void previousYearDeductiblesWelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e != null)
            {
                var cell = e;
                var maxAmounts = (InsPlanCoverageMaximumAmounts)e.RowObject;

                switch (cell.Column.AspectName)
                {
                    case "Deductibles":
                        if (maxAmounts.IsLegacy)
                        {
                            cell.Cancel = true;
                            return;
                        }
                        break;
                    case "IndividualAnnualMet":
                        UpdateIndividualAnnualMet(cell, maxAmounts);
                        e.NewValue = maxAmounts.IndividualAnnualMet;
                        break;
                    case "FamilyAnnualMet":
                        e.NewValue = maxAmounts.FamilyAnnualMet = FormatDecimalValue(cell);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike the current-year version, only family used follows the change, clamped at 0. E.g.
        /// annual 300 edited to 100 with family 250: difference -200 gives family 50.
        /// </summary>
        private static void UpdateIndividualAnnualMet(CellEditEventArgs cell, InsPlanCoverageMaximumAmounts maxAmounts)
        {
            var newValue = FormatDecimalValue(cell);
            var difference = (newValue - maxAmounts.IndividualAnnualMet);
            maxAmounts.IndividualAnnualMet = newValue;
            maxAmounts.FamilyAnnualMet += difference;

            if (maxAmounts.FamilyAnnualMet < 0)
            {
                maxAmounts.FamilyAnnualMet = 0;
            }
        }

        /// <summary>
        /// Cancelled edits are not stored. Otherwise the selected row, not e.RowObject, goes to
        /// AddItem, so the selection mirrored by the SelectedIndexChanged override must be the
        /// edited row.
        /// </summary>
        protected override void previousYearDeductiblesWelvavelControl_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (sender == null || e == null || e.Cancel)
                return;

            _viewModel.AddItem(_viewModel.SelectedPreviousYearMaximum);

            // raise the event
            EditFinished?.Invoke(this, e);
        }

        #endregion
        /// <summary>
        /// Called from the constructor; applies the base tooltip settings before adding the Edit
        /// and description tips.
        /// </summary>
        protected override void InitTooltips()
        {
            this.InitTooltipSettings();
            this._toolTip.SetToolTip(this.EditBtn, "Edit Maximum (Alt + E)");
            this.descriptionColumn.ToolTipText = "Maximums (Alt + X)";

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
            ((System.ComponentModel.ISupportInitialize)(this.previousYearWelvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MaximumsPreviousYearCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "MaximumsPreviousYearCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.previousYearWelvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }

}
