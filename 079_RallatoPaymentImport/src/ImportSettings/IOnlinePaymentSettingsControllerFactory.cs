/*
 * Declares a factory that builds a settings controller for a given user control.
 */
namespace Rallato.PaymentImport.ImportSettings
{
    public interface IOnlinePaymentSettingsControllerFactory
    {
        OnlinePaymentSettingsController Make(IOnlinePaymentSettingsUserControl control);
    }
}
