/*
 * Shows a modal dialog for practice analysis report settings: providers, billing types, a relative
 * date range, entry or procedure date, which summaries to run, and grouping by category or
 * procedure code range. Launch opens it, and on OK rebuilds a settings object from the controls,
 * then returns it serialized along with a line description. On load, defaults are set first and
 * any passed-in settings then overwrite them. The report checkboxes keep an inline error up while
 * none is checked, and FormClosing blocks an OK close in that state.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.DateRecurrance;
using Rallato.Controls.Core.List;
using Rallato.Controls.Core.Misc;
using Rallato.Office.API.Managers;
using Rallato.Controls.Core;
using Rallato.Controls.Core.DataProviders;

namespace Rallato.Office.API.Forms
{
    public partial class PracticeAnalysisReportDlg : Form
    {
        /// <summary>
        /// Holds the caller's settings until UpdateDataSettings replaces it with a new object built
        /// from the controls; when null, Load keeps only the defaults.
        /// </summary>
        private PracticeAnalysisReportData _practiceAnalysisReportData;

        /// <summary>
        /// List data sources are attached and set to all-checked here; saved selections are applied
        /// later, in the Load handler.
        /// </summary>
        public PracticeAnalysisReportDlg(PracticeAnalysisReportData theData)
        {
            InitializeComponent();
            _providerListControl.DataSourceProvider = new ProviderStaffDataProvider(Common.Progress.EUserFilter.All);
            _providerListControl.AllChecked = true;
            _billingTypeSelectListCtrl.DataSourceProvider = new BillingTypeDataProvider();
            _billingTypeSelectListCtrl.AllChecked = true;
            _practiceAnalysisReportData = theData;
        }

        /// <summary>
        /// Returns null and an empty description unless the dialog closes with OK. Only after an OK
        /// close are the settings rebuilt from the still-live controls, then serialized and
        /// described. The dialog is disposed in both cases.
        /// </summary>
        public static byte[] Launch(PracticeAnalysisReportData practiceAnalysisReportData, out String lineDescription)
        {
            byte[] serData = null;
            lineDescription = string.Empty;
            PracticeAnalysisReportDlg dlg = new PracticeAnalysisReportDlg(practiceAnalysisReportData);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.UpdateDataSettings();
                serData = dlg._practiceAnalysisReportData.Serialize();
                lineDescription = dlg._practiceAnalysisReportData.BuildLineDescription();
            }
            dlg.Dispose();
            return serData;
        }

        /// <summary>
        /// Category grouping is the default, so the procedure code range inputs start disabled to
        /// match it.
        /// </summary>
        private void setDefaults()
        {
            entryDateRadBtn.Checked = true;
            ProdSummaryChkBx.Checked = true;
            _billingTypeSelectListCtrl.AllChecked = true; 
            _providerListControl.AllChecked = true;
            ByCatRadBtn.Checked = true;
            _procedureCodeRangeControl.enableControls(false);
        }

        /// <summary>
        /// The grouping options and cross coding only apply to the production summary, so they are
        /// enabled only while it is checked. The report check runs afterwards, because this box is
        /// one of the four it tests.
        /// </summary>
        private void ProdSummaryChkBx_CheckedChanged(object sender, EventArgs e)
        {
            if (ProdSummaryChkBx.Checked == false)
            {
                ByCatRadBtn.Enabled = false;
                byProcCodeRangeRadBtn.Enabled = false;
                IncCrossCodeChkBx.Enabled = false;
                _procedureCodeRangeControl.enableControls(false);
            }
            else
            {
                ByCatRadBtn.Enabled = true;
                byProcCodeRangeRadBtn.Enabled = true;
                IncCrossCodeChkBx.Enabled = true;
                _procedureCodeRangeControl.enableControls(true);
            }
            
            ReportsCheckedValidation();
        }

        /// <summary>
        /// Sets both Enabled and enableControls, so the range inputs follow this radio button.
        /// </summary>
        private void ByProcCodeRangeRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (byProcCodeRangeRadBtn.Checked)
            {
                _procedureCodeRangeControl.Enabled = true;
                _procedureCodeRangeControl.enableControls(true);
            }
            else
            {
                _procedureCodeRangeControl.Enabled = false;
                _procedureCodeRangeControl.enableControls(false);
            }
        }

        /// <summary>
        /// Builds a new settings object instead of editing the one passed in, so the caller's
        /// instance is not changed here. Each selected billing type id is unboxed to byte, which
        /// throws InvalidCastException unless the boxed value is exactly a byte. For the Today
        /// offset only the flag is set. Otherwise the enum is stored as its int value with its
        /// count, so an offset with a count of 3 stores that enum's integer and 3.
        /// </summary>
        private void UpdateDataSettings()
        {
            PracticeAnalysisReportData data = new PracticeAnalysisReportData();
            data.SelAllProviders = _providerListControl.AllChecked;
            data.ProvidersString = _providerListControl.SelectedItemsAsString();
            data.SelAllBillTypes = _billingTypeSelectListCtrl.AllChecked;
            data.BillTypesList.Clear();
            foreach (object id in _billingTypeSelectListCtrl.SelectedIds)
            {
                data.BillTypesList.Add((byte)id);
            }
            IRelativeDateOffsetData relativeDateData = _relativeDateRangePicker.Value;
            if (relativeDateData.InternvalOffset == ERelativeDateOffset.Today)
            {
                data.Today = true;
            }
            else
            {
                data.Today = false;   
                data.PreviousInterval = (int)relativeDateData.InternvalOffset;
                data.PreviousAmount = relativeDateData.IntervalValue;
            }

            data.EntryDate = entryDateRadBtn.Checked;
            data.ProdSummary = ProdSummaryChkBx.Checked;
            data.ByCategory = ByCatRadBtn.Checked;
            data.IncCrossCode = IncCrossCodeChkBx.Checked;
            data.PaySummary = PaySummaryChkBx.Checked;
            data.PatSummary = PatSummaryChkBx.Checked;
            data.AdjustSummary = AdjustSummaryChkBox.Checked;
            data.ProcCodeFrom = _procedureCodeRangeControl.ProcedureFromStr;
            data.ProcCodeTo = _procedureCodeRangeControl.ProcedureToStr;
            data.ProviderCount = _providerListControl.SelectedObjects.Count;
            _practiceAnalysisReportData = data;
        }

        /// <summary>
        /// Restoring a checkbox or radio value raises its CheckedChanged handler only when the
        /// value actually changes, which then updates the enabled states and the report error.
        /// </summary>
        private void ApplyDataSettings(ref PracticeAnalysisReportData theData)
        {
            _providerListControl.AllChecked = theData.SelAllProviders;
            // The provider string is applied only when not all providers are selected, because
            // all-checked already covers every row.
            if (!_providerListControl.AllChecked)
            {
                _providerListControl.SetSelectedItemsFromString(theData.ProvidersString);
            }
            // With a null billing type list, this block is skipped and the all-checked default
            // from setDefaults stays in place.
            if (theData.BillTypesList != null)
            {
                _billingTypeSelectListCtrl.AllChecked = theData.SelAllBillTypes;
                if (!theData.SelAllBillTypes)
                {
                    _billingTypeSelectListCtrl.SelectedIds = theData.BillTypesList;
                }
            }


            // For Today the unit count is fixed at 1; otherwise the stored int is cast back to the
            // offset enum, so the stored value must be one of its members.
            if (theData.Today)
            {
                _relativeDateRangePicker.UnitValue = 1; //Today
                _relativeDateRangePicker.RelativeDateOffset = ERelativeDateOffset.Today;
            }
            else
            {
                _relativeDateRangePicker.UnitValue = theData.PreviousAmount;
                _relativeDateRangePicker.RelativeDateOffset = (ERelativeDateOffset) theData.PreviousInterval;
            }

            // Both date radio buttons sit in the same group box, so checking one clears the other.
            if (theData.EntryDate == false)
            {
                ProcDateRadBtn.Checked = true;
            }
            else
            {
                entryDateRadBtn.Checked = true;
            }
            ProdSummaryChkBx.Checked = theData.ProdSummary;
            ByCatRadBtn.Checked = theData.ByCategory;
            byProcCodeRangeRadBtn.Checked = !theData.ByCategory;
            _procedureCodeRangeControl.ProcedureFromStr = theData.ProcCodeFrom;
            _procedureCodeRangeControl.ProcedureToStr = theData.ProcCodeTo;

            PatSummaryChkBx.Checked = theData.PatSummary;
            PaySummaryChkBx.Checked = theData.PaySummary;
            IncCrossCodeChkBx.Checked = theData.IncCrossCode;
            AdjustSummaryChkBox.Checked = theData.AdjustSummary;
        }

        /// <summary>
        /// Defaults run first so that anything the stored settings leave out still has a value.
        /// </summary>
        private void PracticeAnalysisReportDlg_Load(object sender, EventArgs e)
        {
            setDefaults();
            if (_practiceAnalysisReportData != null)
            {
                ApplyDataSettings(ref _practiceAnalysisReportData);
            }
        }

        /// <summary>
        /// Runs before FormClosing, so the settings are captured even if the close is then
        /// cancelled by the report check.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            UpdateDataSettings();
        }

        /// <summary>
        /// Shows the message beside the production summary box while no report is checked; an empty
        /// string clears it.
        /// </summary>
        private void ReportsCheckedValidation()
        {
            if (ProdSummaryChkBx.Checked == false &&
                PaySummaryChkBx.Checked == false &&
                AdjustSummaryChkBox.Checked == false &&
                PatSummaryChkBx.Checked == false)
            {
                rallatoErrorProvider1.SetError(ProdSummaryChkBx, "You must have at least one type of report selected.");   
            }
            else
            {
                rallatoErrorProvider1.SetError(ProdSummaryChkBx, ""); 
            }
        }

        /// <summary>
        /// Returns true when the close should be cancelled, after warning the user and moving focus
        /// to the production summary box.
        /// </summary>
        private bool ReportsCheckedValidationOnClose()
        {
            bool bCancel = false;
            
            if (ProdSummaryChkBx.Checked == false &&
                PaySummaryChkBx.Checked == false &&
                AdjustSummaryChkBox.Checked == false &&
                PatSummaryChkBx.Checked == false)
            {
                MessageBox.Show("You must have at least one type of report selected.", "Practice Analysis Reports", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ProdSummaryChkBx.Focus();
                bCancel = true;
            }

            return bCancel;
        }

        private void PaySummaryChkBx_CheckedChanged(object sender, EventArgs e)
        {
            ReportsCheckedValidation();
        }

        private void AdjustSummaryChkBox_CheckedChanged(object sender, EventArgs e)
        {
            ReportsCheckedValidation();
        }

        private void PatSummaryChkBx_CheckedChanged(object sender, EventArgs e)
        {
            ReportsCheckedValidation();
        }

        /// <summary>
        /// Only OK closes are checked, so Cancel or the close box always closes the dialog without
        /// the report check.
        /// </summary>
        private void PracticeAnalysisReportDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK && ReportsCheckedValidationOnClose())
            {
                e.Cancel = true;
            }
        }


    }
}
