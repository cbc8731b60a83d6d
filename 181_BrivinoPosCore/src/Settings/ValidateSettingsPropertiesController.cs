/*
 * Asks the properties use case whether the settings for a data id are valid and returns its
 * answer.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class ValidateSettingsPropertiesController : IValidateSettingsPropertiesController
    {
        private readonly IValidateSettingsPropertiesUseCase validateSettingsPropertiesUseCase;

        public static IFactory<IValidateSettingsPropertiesController> Factory { get; set; }

        public ValidateSettingsPropertiesController(IValidateSettingsPropertiesUseCase validateSettingsPropertiesUseCase)
        {
            this.validateSettingsPropertiesUseCase = validateSettingsPropertiesUseCase;
        }

        /// <summary>
        /// The whole decision belongs to the use case; this adds no checks of its own.
        /// </summary>
        public bool ValidateSettings(IDataId dataId)
        {
            return validateSettingsPropertiesUseCase.ValidateSettings(dataId);
        }
    }
}
