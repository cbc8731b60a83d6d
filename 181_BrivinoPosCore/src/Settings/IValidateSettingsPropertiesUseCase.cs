/*
 * Declares a boolean settings check that takes only an IDataId, with no model passed.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface IValidateSettingsPropertiesUseCase
    {
        bool ValidateSettings(IDataId dataId);
    }
}
