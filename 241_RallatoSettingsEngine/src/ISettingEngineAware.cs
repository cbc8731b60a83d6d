/*
 * Contract for components whose settings the engine saves and restores: GetSaveSettings supplies
 * them, and ApplySavedSettings takes them back together with the file's SettingInfo.
 */
using System.Diagnostics.CodeAnalysis;

namespace Rallato.SettingsEngine
{
    public interface ISettingEngineAware
    {
        [SuppressMessage("Design", "CA1716:Rename '_param0 of GetSaveSettings', so that it no longer conflicts with a Visual Basic keyword", Justification = "Consistent with existing design.")]
        SettingsArray GetSaveSettings();

        void ApplySavedSettings(SettingInfo info, SettingsArray settings);
    }
}
