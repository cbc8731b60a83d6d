/*
 * Declares a boolean validity check over a SettingsModel from the Settings namespace.
 */
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Core.ValidateSettings
{
    public interface IValidateSettingsUseCase
    {
        bool AreSettingsValid(SettingsModel settingsModel);
    }
}
