/*
 * Entry point for the settings screen. LoadSettings and HasUnsavedChanges both delegate to the
 * merchant credentials use case, so loading builds and shows the view, and the unsaved check reads
 * the view model state.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Rallato.WorldpaySettings
{
    public class WorldpaySettingsController : IWorldpaySettingsController
    {
        private readonly IWorldpayMerchantCredentialsUseCase worldpaySettingsUseCase;

        /// <summary>
        /// Static factory slot that this class never assigns; outside code sets it.
        /// </summary>
        public static IWorldpaySettingsControllerFactory Factory { get; set; }

        public WorldpaySettingsController(IWorldpayMerchantCredentialsUseCase worldpaySettingsUseCase)
    {
            this.worldpaySettingsUseCase = worldpaySettingsUseCase;
        }
        
        public void LoadSettings(IDataId dataId)
        {
              worldpaySettingsUseCase.Load(dataId);
        }

        public bool HasUnsavedChanges()
        {
            return worldpaySettingsUseCase.HasUnsavedChanges();
        }
    }
}
