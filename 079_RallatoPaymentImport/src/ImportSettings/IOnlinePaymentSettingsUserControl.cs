/*
 * Declares the settings view: a closable, invokable view of OnlinePaymentSettingsViewModel that
 * exposes its view model.
 */
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentImport.ImportSettings
{
    public interface IOnlinePaymentSettingsUserControl: IView<OnlinePaymentSettingsViewModel>, IViewable<OnlinePaymentSettingsViewModel>, IClosable, IInvoker
    {
        OnlinePaymentSettingsViewModel GetViewModel();
    }
}
