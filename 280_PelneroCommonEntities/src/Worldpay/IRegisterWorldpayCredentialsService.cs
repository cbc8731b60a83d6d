/*
 * Declares registering Worldpay credentials from a settings request and unregistering those tied
 * to a data id, each returning a WorldpaySettingsResult.
 */
using Brivino.Core.Entities;

namespace Pelnero.Common.Entities.Worldpay
{
    public interface IRegisterWorldpayCredentialsService
    {
        WorldpaySettingsResult RegisterWorldpayCredentials(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest);
        WorldpaySettingsResult UnregisterWorldpayCredentials(IDataId dataId);
    }
}
