/*
 * Validates merchant settings and saves them only if they pass. On failure it returns a response
 * carrying just ValidationFailure.
 */
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class ValidateAndSaveMerchantSettingsController
    {
        private readonly IValidateMerchantSettingsUseCase validateMerchantSettingsUseCase;
        private readonly ISaveMerchantSettingsUseCase saveMerchantSettingsUseCase;

        /// <summary>
        /// Static so callers can make a controller without holding its dependencies; it must be
        /// assigned before use.
        /// </summary>
        public static IFactory<ValidateAndSaveMerchantSettingsController> Factory { get; set; }

        public ValidateAndSaveMerchantSettingsController(IValidateMerchantSettingsUseCase validateMerchantSettingsUseCase, ISaveMerchantSettingsUseCase saveMerchantSettingsUseCase)
        {
            this.validateMerchantSettingsUseCase = validateMerchantSettingsUseCase;
            this.saveMerchantSettingsUseCase = saveMerchantSettingsUseCase;
        }

        public ValidateAndSaveResponse Execute(IMerchantSettingsModel merchantSettingsModel)
        {
            // The save use case is reached only after validation passes, and its response is
            // returned unchanged.
            if (validateMerchantSettingsUseCase.AreSettingsValid(merchantSettingsModel))
            {
                return saveMerchantSettingsUseCase.Execute(merchantSettingsModel);
            }
            return new ValidateAndSaveResponse
            {
                Result = SaveSettingsResult.ValidationFailure
            };
        }
    }
}
