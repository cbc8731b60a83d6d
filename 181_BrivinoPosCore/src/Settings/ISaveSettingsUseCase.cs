/*
 * Declares saving a SettingsModel and returning a SaveSettingsResult to the caller.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface ISaveSettingsUseCase
    {
        SaveSettingsResult Execute(SettingsModel settingsModel);
    }
}
