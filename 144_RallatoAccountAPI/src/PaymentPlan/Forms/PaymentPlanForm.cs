/*
 * A modal dialog for editing the settings of the future due payment plan task. The constructor
 * keeps the incoming PaymentPlanData and gives both lists their data providers. Load copies that
 * data's provider choices, billing type choices and claim flag into the controls. Launch shows the
 * dialog, and only when it closes with OK does it build a new PaymentPlanData from the controls
 * through GetTaskData. Closing the form drops its reference to the input data.
 */
using System;
using System.Windows.Forms;

using Rallato.Controls.Core;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Core.List;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Rallato.Common;


namespace Rallato.AccountAPI.PaymentPlan.Forms
{
    public partial class PaymentPlanForm : Form
    {
        /// <summary>
        /// These are the incoming settings. They are read only in Load to seed the controls, and
        /// FormClosing sets them to null.
        /// </summary>
        private PaymentPlanData _paymentPlanData;

        #region Constructor/Destructor

        public PaymentPlanForm(PaymentPlanData paymentPlanData)
        {
            InitializeComponent();
            _paymentPlanData = paymentPlanData;

            // Both lists get their data sources here in the constructor, so they exist before Load
            // restores the saved selections into them.
            providerListControl1.DataSourceProvider = new ProviderStaffDataProvider(Rallato.Common.Progress.EUserFilter.PrimarySecondaryStaff);
            BillingTypeListControl.DataSourceProvider = new BillingTypeDataProvider();
        }

        #endregion

        /// <summary>
        /// This returns null when the dialog is cancelled. Otherwise it returns a new object built
        /// from the controls, and the object passed in is not returned. GetTaskData reads only
        /// controls, so it still works after FormClosing has cleared _paymentPlanData.
        /// </summary>
        public static PaymentPlanData Launch(PaymentPlanData theData)
        {
            PaymentPlanData result = null;
            PaymentPlanForm paymentPlanForm = new PaymentPlanForm(theData);

            if (paymentPlanForm.ShowDialog() == DialogResult.OK)
            {
                result = paymentPlanForm.GetTaskData();
            }

            return result;
        }

        private void PaymentPlanForm_Load(object sender, EventArgs e)
        {
            this.providerListControl1.AllChecked = this._paymentPlanData.AllProviders;
            if (this._paymentPlanData.AllProviders == false)
            {
                // Any existing selection is cleared first, so that only the saved provider ids end
                // up selected. Each id is then selected one by one.
                this.providerListControl1.ClearSelectedItems();
                foreach (string providerId in this._paymentPlanData.ProviderList)
                {
                    this.providerListControl1.SelectItemByProviderId(providerId);
                }
            }

            this.BillingTypeListControl.AllChecked = this._paymentPlanData.AllBillingTypes;
            if (this._paymentPlanData.AllBillingTypes == false)
            {
                this.BillingTypeListControl.SelectedIds = this._paymentPlanData.BillingTypeList;
            }

            this.checkBoxCreateInsClaims.Checked = this._paymentPlanData.CreateInsuranceClaims;
        }

        /// <summary>
        /// The selected provider ids and billing type codes are always copied, even when the list
        /// is "all checked". Consumers must look at the All flags first. The false values set at
        /// the start are overwritten by the if/else blocks below.
        /// </summary>
        public PaymentPlanData GetTaskData()
        {
            PaymentPlanData aPaymentPlanData = new PaymentPlanData();
            aPaymentPlanData.AllBillingTypes = false;
            aPaymentPlanData.AllProviders = false;

            foreach (Common.Controls.Core.IProviderControlData provider in providerListControl1.GetSelectedItems())
            {
                aPaymentPlanData.ProviderList.Add(provider.ProviderId);
            }

            if (this.providerListControl1.AllChecked)
            {
                aPaymentPlanData.AllProviders = true;
            }
            else
            {
                aPaymentPlanData.AllProviders = false;
            }

            foreach (Byte code in BillingTypeListControl.SelectedIds)
            {
                aPaymentPlanData.BillingTypeList.Add(code);
            }

            if (this.BillingTypeListControl.AllChecked)
            {
                aPaymentPlanData.AllBillingTypes = true;
            }
            else
            {
                aPaymentPlanData.AllBillingTypes = false;
            }

            aPaymentPlanData.CreateInsuranceClaims = checkBoxCreateInsClaims.Checked;

            return aPaymentPlanData;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PaymentPlanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CleanUpData();
        }

        private void CleanUpData()
        {
            this._paymentPlanData = null;
        }
    }
}
