/*
 * Stores whether Worldpay credentials are registered as a single flag. Each method builds a new
 * RequestToPaySettings with RegisterWorldpayCredentials set to true or false, hands it to the
 * injected settings DAO, and turns the DAO's boolean Save result into a WorldpaySettingsResult.
 */
namespace Rallato.RequestToPay.DataAccess
{
    using Pelnero.Common.Entities;
    using Pelnero.Common.Entities.Worldpay;
    using Rallato.RequestToPay.Entities;
    using Brivino.Core.Entities;

    public class RequestToPayRegistrationService : IRegisterWorldpayCredentialsService
    {
        // ----------------------------------------------------------------------------
        #region Private Member Variables
        // ----------------------------------------------------------------------------
        private readonly IRequestToPaySettingsDao requestToPaySettingsDao;
        // ----------------------------------------------------------------------------
        #endregion // Private Member Variables

        public RequestToPayRegistrationService(IRequestToPaySettingsDao textToPaySettingsDao)
        {
            requestToPaySettingsDao = textToPaySettingsDao;
        }
        public WorldpaySettingsResult RegisterWorldpayCredentials(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest)
        {
            // A new object is built instead of loading the current settings, so what Save receives
            // carries only this flag plus whatever defaults RequestToPaySettings gives its other
            // properties.
            var requestToPaySettings = new RequestToPaySettings {RegisterWorldpayCredentials = true};
            
            // A false return from Save maps to Failed. Exceptions thrown by Save are not caught
            // here and reach the caller.
            if (!requestToPaySettingsDao.Save(requestToPaySettings))
            {
                return WorldpaySettingsResult.Failed;
            }
            
            return WorldpaySettingsResult.Success;
        }
        public WorldpaySettingsResult UnregisterWorldpayCredentials(IDataId dataId)
        {
            // Mirrors registration with the flag cleared, so the settings object, Save call and
            // result mapping are the same apart from false.
            var requestToPaySettings = new RequestToPaySettings {RegisterWorldpayCredentials = false};

            if (!requestToPaySettingsDao.Save(requestToPaySettings))
            {
                return WorldpaySettingsResult.Failed;
            }

            return WorldpaySettingsResult.Success;
        }
    }
}
