/*
 * Settings-aware layout manager that also refreshes menu items and finalizes a layout.
 */
namespace Rallato.SettingsEngine.Layouts
{
    public interface ILayoutMananger : ISettingEngineAware
    {
        void RefreshMenuItems(string[] items);

        void FinalizeLayout();
    }
}
