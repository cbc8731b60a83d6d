/*
 * Builds the payment settings view model and hands it to the view along with the tab to open. Tab
 * visibility comes from the Practice Pay flag source and two named feature flags. These are read
 * fresh on every Present call, while the caller passes in the import warning flag.
 */
using Pelnero.Common.DataAccess;
using FeatuerFlipperHelper;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings
{
    public class PaymentSettingsPresenter
    {
        private readonly IPaymentSettingsView paymentSettingsView;
        private readonly ICommandFactory commandFactory;
        private readonly IPracticePayFlipperDao practicePayFlipperDoa;

        public PaymentSettingsPresenter(IPaymentSettingsView paymentSettingsView, ICommandFactory commandFactory, IPracticePayFlipperDao practicePayFlipperDoa)
        {
            this.paymentSettingsView = paymentSettingsView;
            this.commandFactory = commandFactory;
            this.practicePayFlipperDoa = practicePayFlipperDoa;
        }

        public void Present(int paymentSettingsTab, bool showWarningIconOnImportSettingsTab)
        {
            // The flags are copied once into the new view model, so a later flag change only shows
            // after another Present call.
            var dlg = new PaymentSettingsViewModel(paymentSettingsView, commandFactory)
            {
                ShowPracticePayTab = practicePayFlipperDoa.IsPracticePayEnabled(),
                ShowDorroRixTab = FeatureFlipperHelper.IsFeatureEnabled("DorroRixSettingsEnabled"),
                ShowRequestToPayTab = FeatureFlipperHelper.IsFeatureEnabled("TextToPayFeatureAvailable"),
                ShowWarningIconForImportSettings = showWarningIconOnImportSettingsTab
            };
            paymentSettingsView.View(dlg, paymentSettingsTab);
        }
    }
}
