/*
 * Declares one call that takes a SettingsModel and an IMerchantSettingsModel together and returns
 * a SaveSettingsResult.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface IValidateAndSaveSettingsController
    {
        SaveSettingsResult Execute(SettingsModel settingsModel, IMerchantSettingsModel merchantSettingsModel);
    }
}
