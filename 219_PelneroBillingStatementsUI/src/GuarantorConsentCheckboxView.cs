using System;
using System.Drawing;
using System.Windows.Forms;
using Pelnero.BillingStatements.UI.Properties;
using Pelnero.BillingStatements.VerifyStatements;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The mobile phone cell's editor for a number that lacks text consent: a check box that records
    /// in the view model whether the guarantor gave consent, and an information button that opens
    /// the texting-consent information screen.
    /// </summary>
    public class GuarantorConsentCheckboxView : UserControl
    {
        private readonly CheckBox checkBoxConsent;
        private readonly Button buttonInfo;

        public GuarantorConsentCheckboxView(LaunchGuarantorConsentCheckboxDialogViewModel viewModel)
        {
            checkBoxConsent = new CheckBox { Text = "Consent to texts", Dock = DockStyle.Fill, Checked = viewModel.GaveConsent };
            buttonInfo = new Button { Image = Resources.information, Dock = DockStyle.Right, Width = 26, FlatStyle = FlatStyle.Flat };
            buttonInfo.FlatAppearance.BorderSize = 0;
            checkBoxConsent.DataBindings.Add(nameof(CheckBox.Checked), viewModel, nameof(LaunchGuarantorConsentCheckboxDialogViewModel.GaveConsent), false, DataSourceUpdateMode.OnPropertyChanged);
            buttonInfo.Click += (sender, e) => viewModel.InfoButtonCommand.Execute(null);
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(checkBoxConsent);
            Controls.Add(buttonInfo);
        }
    }
}
