using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// Registers the Worldpay credentials with the data services for Practice Pay, keeping the
    /// registration id that the service hands back for the later unregistration.
    /// </summary>
    public class PracticePayRegistrationService : IRegisterWorldpayCredentialsService
    {
        private readonly IDataServicesDao dataServicesDao;
        private readonly IPracticePaySettingsDao practicePaySettingsDao;
        private readonly IGlobalWorldpaySettingsDao globalProductionEnvDao;

        public PracticePayRegistrationService(IDataServicesDao dataServicesDao, IPracticePaySettingsDao practicePaySettingsDao,
            IGlobalWorldpaySettingsDao globalProductionEnvDao)
        {
            this.dataServicesDao = dataServicesDao;
            this.practicePaySettingsDao = practicePaySettingsDao;
            this.globalProductionEnvDao = globalProductionEnvDao;
        }

        public WorldpaySettingsResult RegisterWorldpayCredentials(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest)
        {
            var settings = practicePaySettingsDao.Load() ?? new PracticePaySettings();
            var response = dataServicesDao.Register(registerWorldpayCredentialsRequest, settings.CredentialsRegistrationId);
            if (response?.data == null || !string.IsNullOrEmpty(response.error) || response.errors?.Count > 0)
            {
                return WorldpaySettingsResult.Failed;
            }

            practicePaySettingsDao.Save(new PracticePaySettings
            {
                CredentialsRegistrationId = response.data.midRegistrationId ?? settings.CredentialsRegistrationId,
                RegisterWorldpayCredentials = true
            });
            return WorldpaySettingsResult.Success;
        }

        public WorldpaySettingsResult UnregisterWorldpayCredentials(IDataId dataId)
        {
            var settings = practicePaySettingsDao.Load() ?? new PracticePaySettings();
            var response = dataServicesDao.Unregister(settings.CredentialsRegistrationId);
            if (response == null)
            {
                return WorldpaySettingsResult.Failed;
            }

            practicePaySettingsDao.Save(new PracticePaySettings { RegisterWorldpayCredentials = false });
            return WorldpaySettingsResult.Success;
        }
    }
}
