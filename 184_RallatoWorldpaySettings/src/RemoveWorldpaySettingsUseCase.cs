/*
 * Removes a data id's Worldpay credentials in two steps. The registration service unregisters
 * them, and only a Success result leads to deleting the stored merchant credentials record. Any
 * other result is returned unchanged and leaves the record in place.
 */
using Pelnero.Common.Entities.Worldpay;
using Brivino.Core.Entities;

namespace Rallato.WorldpaySettings
{
    public class RemoveWorldpaySettingsUseCase
    {
        private readonly IRegisterWorldpayCredentialsService registerWorldpayCredentialsService;
        private readonly IWorldpayOptionsDao worldpayOptionsDao;
        
        public RemoveWorldpaySettingsUseCase(IRegisterWorldpayCredentialsService registerWorldpayCredentialsService, IWorldpayOptionsDao worldpayOptionsDao)
        {
            this.registerWorldpayCredentialsService = registerWorldpayCredentialsService;
            this.worldpayOptionsDao = worldpayOptionsDao;
        }

        public WorldpaySettingsResult Execute(IDataId dataId)
        {
            var saveWorldpaySettingsResult = registerWorldpayCredentialsService.UnregisterWorldpayCredentials(dataId);
            // The order matters here. Deleting the record before unregistering would drop the
            // local credentials even when unregistering failed.
            if (saveWorldpaySettingsResult == WorldpaySettingsResult.Success)
                worldpayOptionsDao.RemoveMerchantCredentialsRecord(dataId);
            return saveWorldpaySettingsResult;
        }
    }
}
