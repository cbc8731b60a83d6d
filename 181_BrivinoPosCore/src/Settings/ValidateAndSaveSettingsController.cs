/*
 * Validates the settings model and, if it passes, saves it through the save use case.
 */
using Brivino.Core;
using Brivino.Pos.Core.ValidateSettings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class ValidateAndSaveSettingsController : IValidateAndSaveSettingsController
    {
        private readonly ISaveSettingsUseCase saveSettingsUseCase;
        private readonly IValidateSettingsUseCase validateSettingsUseCase;

        public static IFactory<IValidateAndSaveSettingsController> Factory { get; set; }

        public ValidateAndSaveSettingsController(IValidateSettingsUseCase validateSettingsUseCase, ISaveSettingsUseCase saveSettingsUseCase)
        {
            this.validateSettingsUseCase = validateSettingsUseCase;
            this.saveSettingsUseCase = saveSettingsUseCase;
        }

        public SaveSettingsResult Execute(SettingsModel settingsModel, IMerchantSettingsModel merchantSettingsModel)
        {
            // On success this returns the save result, Saved or NotSaved. A failed validation
            // returns ValidationFailure without attempting any save.
            if (validateSettingsUseCase.AreSettingsValid(settingsModel))
            {
                return saveSettingsUseCase.Execute(settingsModel);
            }
            return SaveSettingsResult.ValidationFailure;
        }
    }
}
