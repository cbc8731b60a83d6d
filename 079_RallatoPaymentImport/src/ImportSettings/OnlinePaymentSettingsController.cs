/*
 * Adapts the settings-module controller contract to an OnlinePaymentSettingsUseCase. Loading runs
 * the use case's Execute, while saving and the unsaved-changes check return whatever the use case
 * reports.
 */
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentSettings.Entities;
namespace Rallato.PaymentImport.ImportSettings
{
	public class OnlinePaymentSettingsController : IPaymentSettingsModuleController
	{
		private readonly OnlinePaymentSettingsUseCase onlinePaymentSettingsUseCase;

		public OnlinePaymentSettingsController(OnlinePaymentSettingsUseCase onlinePaymentSettingsUseCase)
		{
			this.onlinePaymentSettingsUseCase = onlinePaymentSettingsUseCase;
		}

		/// <summary>
		/// Static factory slot that callers assign; the controller itself never reads it.
		/// </summary>
		public static IOnlinePaymentSettingsControllerFactory Factory { get; set; }

		public void LoadSettings()
		{
			onlinePaymentSettingsUseCase.Execute();
		}

		public bool SaveSettings()
		{
			return onlinePaymentSettingsUseCase.SaveSettings();
		}

		public bool HasUnsavedChanges()
		{
			return onlinePaymentSettingsUseCase.HasUnsavedChanges();
		}

	}
}
