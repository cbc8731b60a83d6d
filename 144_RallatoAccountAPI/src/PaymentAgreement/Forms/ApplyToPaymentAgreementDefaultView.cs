/*
 * Settings dialog that binds its two radio buttons and checkbox to the view model and saves
 * through it only on OK; Cancel closes without saving, so the stored settings stay as they were.
 */
using Rallato.AccountAPI.PaymentAgreement.Business;
using System;
using System.Windows.Forms;

namespace Rallato.AccountAPI.PaymentAgreement.Forms
{
    public partial class ApplyToPaymentAgreementDefaultView : Form
    {
        private readonly IApplyToPaymentAgreementDefaultViewModel viewModel;

        public ApplyToPaymentAgreementDefaultView(IApplyToPaymentAgreementDefaultViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindRadioButtons();
        }

        private void BindRadioButtons()
        {
            // The radio buttons bind to opposite properties of one boolean; with OnPropertyChanged
            // each check writes to the view model at once, and its notifications keep the other
            // button in step.
            RadioButtonAlwaysSelectApply.DataBindings.Add("Checked", viewModel, "AlwaysApply", true, DataSourceUpdateMode.OnPropertyChanged);
            RadioButtonOnlySelectFromPaymentAgreement.DataBindings.Add("Checked", viewModel, "OnlyApplyFromPaymentAgreement", true, DataSourceUpdateMode.OnPropertyChanged);
            CheckBoxDisplayPaymentAgreementsDueNotifications.DataBindings.Add("Checked", viewModel, "DisplayPaymentAgreementsDueNotifications", true, DataSourceUpdateMode.OnPropertyChanged);
            // Set once here, not bound; the view model's flag is fixed at construction.
            CheckBoxDisplayPaymentAgreementsDueNotifications.Visible = viewModel.IsDisplayPaymentAgreementCheckboxVisible;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Save has to come before Close, because edits live only in the view model until then.
            viewModel.Save();
            this.Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
