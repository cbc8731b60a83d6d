/*
 * Creates a settings controller bound to the given request-to-pay and Worldpay settings views.
 */
using Rallato.WorldpaySettings;

namespace Rallato.RequestToPay.Settings
{
    public interface IRequestToPaySettingsControllerFactory
    {
        RequestToPaySettingsController Make(IRequestToPaySettingsUserControl requestToPaySettingsUserControl, IWorldpaySettingsUserControl worldpaySettingsUserControl);
    }
}
