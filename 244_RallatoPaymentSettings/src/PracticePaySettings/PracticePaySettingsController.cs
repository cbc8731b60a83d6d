/*
 * Adapts PracticePaySettingsUseCase to the tab controller contract that the payment settings view
 * model uses. Loading runs the use case's Execute, while saving and the unsaved-change check pass
 * straight through. LoadSettings has to run first, since the use case sets up its state there.
 */
using Rallato.PaymentSettings.Entities;


namespace Rallato.PaymentSettings.PracticePaySettings
{
	public class PracticePaySettingsController : IPaymentSettingsModuleController
	{
		private readonly PracticePaySettingsUseCase practicePaySettingsUseCase;
		public static IPracticePaySettingsControllerFactory Factory { get; set; }

		public PracticePaySettingsController(PracticePaySettingsUseCase practicePaySettingsUseCase)
		{
			this.practicePaySettingsUseCase = practicePaySettingsUseCase;
		}

        public void LoadSettings()
        {
            practicePaySettingsUseCase.Execute();
        }

        public bool SaveSettings()
        {
            return practicePaySettingsUseCase.Save();
        }

        public bool HasUnsavedChanges()
        {
            return practicePaySettingsUseCase.HasUnsavedChanges();
        }
    }
}
