/*
 * View contract for the payment settings window, opened on a chosen tab number.
 */
using Rallato.PaymentSettings.Entities;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings
{
	public interface IPaymentSettingsView : IView<PaymentSettingsViewModel>
    {
        void View(PaymentSettingsViewModel vm, int paymentSettingsTab);
    }
}
