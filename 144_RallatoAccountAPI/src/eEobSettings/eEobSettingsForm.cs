/*
 * Loads the stored ERA settings and the credit and debit adjustment type lists when the form is
 * built, then fills the check boxes, radio buttons and four combo boxes from them.
 * EnableComboBoxes keeps each group of choices usable only while its check box is ticked, and runs
 * again whenever either box changes. On OK a new settings object is built from the controls and
 * saved through the same DAO instance that loaded them, then the form closes. Cancel has no
 * handler here, so it never saves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.AccountAPI.eEobSettings.Entities;
using Rallato.AccountAPI.eEobSettings.Dao;

namespace Rallato.AccountAPI.eEobSettings
{
    public partial class eEobSettingsForm : Form
    {
        /// <summary>
        /// Holds the settings as loaded; only SetupForm reads it, and OK saves a new object instead
        /// of changing this one.
        /// </summary>
        private EobSettings SelectedAdjustmentTypes;
        /// <summary>
        /// Credit types feed the refund and overpayment boxes, debit types the write-off and
        /// underpayment boxes.
        /// </summary>
        private List<AdjustmentTypeDto> CreditAdjustmentTypes;
        private List<AdjustmentTypeDto> DebitAdjustmentTypes;
        /// <summary>
        /// Kept as a field so OKBtn_Click saves through the instance that loaded the settings.
        /// </summary>
        private SelectedAdjustmentTypeDao SelectedAdjustmentTypeDao;

        public eEobSettingsForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since SetupForm writes to the controls it creates.
            SetupForm();
        }

        private void SetupForm()
        {
            SelectedAdjustmentTypeDao = new SelectedAdjustmentTypeDao();
            SelectedAdjustmentTypes = SelectedAdjustmentTypeDao.LoadAll();

            this.CreditAdjustmentTypes = AdjustmentTypesDao.LoadAllCredit();
            this.DebitAdjustmentTypes = AdjustmentTypesDao.LoadAllDebit();

            // Changing Checked here fires the CheckedChanged handlers wired in
            // InitializeComponent, which run EnableComboBoxes before the lists are filled; the
            // call at the end of this method covers the case where no value changes.
            this.EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Checked =
                SelectedAdjustmentTypes.EnableAutomaticWriteOff;
            this.EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Checked =
                SelectedAdjustmentTypes.EnableAutomaticInsuranceCorrection;
            this.UpdatePaymentTableforAllPrimaryPaymentsCbx.Checked = SelectedAdjustmentTypes.UpdatePaymentTable;
            this.CopyElectronicEOBstoDocumentCenterCbx.Checked = SelectedAdjustmentTypes.CopyeEobToDocCenter;

            //Adjustment Decision
            this.PostAdjustmentOnEEOB_RB.Checked = (SelectedAdjustmentTypes.HowToGetAdjustments == AutomaticAdjustments.UseEEOB);
            // If the stored value matches neither option, both buttons end up unchecked, and OK
            // then saves CalculateFromLedger.
            this.CalcAdjustments_RB.Checked = (SelectedAdjustmentTypes.HowToGetAdjustments == AutomaticAdjustments.CalculateFromLedger);

            //Setting up the ComboBox
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.Items.AddRange(this.DebitAdjustmentTypes.ToArray());
            // The items are the DTOs themselves, shown by Description, so SelectedItem can be cast
            // back to AdjustmentTypeDto on OK.
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.Items.AddRange(this.CreditAdjustmentTypes.ToArray());
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Items.AddRange(this.CreditAdjustmentTypes.ToArray());
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Items.AddRange(this.DebitAdjustmentTypes.ToArray());

            // A stored id of 0 falls back to the first list entry, which needs a non-empty list; a
            // nonzero id with no match makes Find return null, leaving nothing selected.
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.SelectedItem = SelectedAdjustmentTypes.DefaultInsuranceWriteOffAdjustmentType == 0
                ? DebitAdjustmentTypes[0]
                : DebitAdjustmentTypes.Find(r => r.Id == SelectedAdjustmentTypes.DefaultInsuranceWriteOffAdjustmentType);

            DefaultInsuranceRefundOffAdjustmentTypeCmBx.SelectedItem = SelectedAdjustmentTypes.DefaultInsuranceRefundAdjustmentType == 0
                ? CreditAdjustmentTypes[0]
                : CreditAdjustmentTypes.Find(r => r.Id == SelectedAdjustmentTypes.DefaultInsuranceRefundAdjustmentType);

            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.SelectedItem = SelectedAdjustmentTypes.DefaultInsuranceOverpaymentAdjustmentType == 0
                ? CreditAdjustmentTypes[0]
                : CreditAdjustmentTypes.Find(r => r.Id == SelectedAdjustmentTypes.DefaultInsuranceOverpaymentAdjustmentType);

            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.SelectedItem = SelectedAdjustmentTypes.DefaultInsuranceUnderpaymentAdjustmentType == 0
                ? DebitAdjustmentTypes[0]
                : DebitAdjustmentTypes.Find(r => r.Id == SelectedAdjustmentTypes.DefaultInsuranceUnderpaymentAdjustmentType);

            // Sets the enabled state once every control holds its loaded value.
            EnableComboBoxes();
        }


        /// <summary>
        /// Disabled combo boxes still keep their selection, so their ids are saved even when their
        /// feature is switched off.
        /// </summary>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            EobSettings settings = new EobSettings()
            {
                EnableAutomaticWriteOff = this.EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Checked,
                EnableAutomaticInsuranceCorrection = this.EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Checked,
                UpdatePaymentTable = this.UpdatePaymentTableforAllPrimaryPaymentsCbx.Checked,
                CopyeEobToDocCenter = this.CopyElectronicEOBstoDocumentCenterCbx.Checked,
                HowToGetAdjustments = PostAdjustmentOnEEOB_RB.Checked ? AutomaticAdjustments.UseEEOB : AutomaticAdjustments.CalculateFromLedger

            };

            // With no selection the id is not assigned by this method, so the loaded value is not
            // carried over.
            AdjustmentTypeDto writeOff = this.DefaultInsuranceWriteOffAdjustmentTypeCmBx.SelectedItem as AdjustmentTypeDto;
            if(writeOff != null) 
            {
                settings.DefaultInsuranceWriteOffAdjustmentType = writeOff.Id;
            }

            AdjustmentTypeDto refund = this.DefaultInsuranceRefundOffAdjustmentTypeCmBx.SelectedItem as AdjustmentTypeDto;
            if (refund != null)
            {
                settings.DefaultInsuranceRefundAdjustmentType = refund.Id;
            }

            AdjustmentTypeDto overPaymentType = this.DefaultInsuranceOverpaymentAdjustmentTypeCmBx.SelectedItem as AdjustmentTypeDto;
            if (overPaymentType != null)
            {
                settings.DefaultInsuranceOverpaymentAdjustmentType = overPaymentType.Id;
            }

            AdjustmentTypeDto underPaymentType = this.DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.SelectedItem as AdjustmentTypeDto;
            if (underPaymentType != null)
            {
                settings.DefaultInsuranceUnderpaymentAdjustmentType = underPaymentType.Id;
            }


            // Close is reached only if SaveAll returns without throwing.
            this.SelectedAdjustmentTypeDao.SaveAll(settings);

            this.Close();
        }

        /// <summary>
        /// Recomputes both groups from the current check box states, so the result never depends on
        /// which box changed.
        /// </summary>
        private void EnableComboBoxes()
        {
            if (this.EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Checked)
            {
                this.DefaultInsuranceWriteOffAdjustmentTypeCmBx.Enabled = true;
                this.DefaultInsuranceRefundOffAdjustmentTypeCmBx.Enabled = true;
                this.PostAdjustmentOnEEOB_RB.Enabled = true;
                this.CalcAdjustments_RB.Enabled = true;
                // The label about ledger-calculated adjustments is shown only while automatic
                // write-offs are off.
                this.labelAdjustments.Visible = false;
            }
            else
            {
                this.DefaultInsuranceWriteOffAdjustmentTypeCmBx.Enabled = false;
                this.DefaultInsuranceRefundOffAdjustmentTypeCmBx.Enabled = false;
                this.PostAdjustmentOnEEOB_RB.Enabled = false;
                this.CalcAdjustments_RB.Enabled = false;
                this.labelAdjustments.Visible = true;
            }

            if (this.EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Checked)
            {
                this.DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Enabled = true;
                this.DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Enabled = true;
            }
            else
            {
                this.DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Enabled = false;
                this.DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Enabled = false;
            }
            // Repaints the form at once so the changed states show.
            this.Refresh();
        }

        /// <summary>
        /// Write-off check box changed; refreshes both groups.
        /// </summary>
        private void EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb_CheckedChanged(object sender, EventArgs e)
        {
            EnableComboBoxes();
        }

        /// <summary>
        /// Correction check box changed; refreshes both groups.
        /// </summary>
        private void EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx_CheckedChanged(object sender, EventArgs e)
        {
            EnableComboBoxes();
        }
    }
}
