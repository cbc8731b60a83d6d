/*
 * Builds the toolbar entries from the IsExtendedMode setting. Extended mode gives Home, Updates,
 * Settings and Help; otherwise only Updates and Settings appear. Each entry carries a page
 * identifier, a caption and an icon loaded through ImageHelper, and icons are loaded anew on every
 * call.
 */
using System.Collections.Generic;
using UpdateManager.Shell.Controls;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Settings;

namespace UpdateManager.Shell.Utils
{
    static class ToolbarItemsInitializer
    {
        public static List<ToolbarItem> GetToolbarItems()
        {
            // The setting defaults to false when missing, which gives the two-item toolbar.
            if (AppSettingsService.Inst.GetBool("IsExtendedMode", false))
            {
                var toolbaritem = new List<ToolbarItem>

                {
                    new ToolbarItem("MainHomePage", "Home", ImageHelper.GetIconFromResources("Home")),
                    new ToolbarItem("MainUpdatePage", "Updates", ImageHelper.GetIconFromResources("Download")),
                    new ToolbarItem("MainSettingsPage", "Settings", ImageHelper.GetIconFromResources("Settings")),
                    new ToolbarItem("MainHelpPage", "Help", ImageHelper.GetIconFromResources("Help"))

                };
                return toolbaritem;
            }
            else
            {
                var toolbaritem = new List<ToolbarItem>

                {                  
                    new ToolbarItem("MainUpdatePage", "Updates", ImageHelper.GetIconFromResources("Download")),
                    new ToolbarItem("MainSettingsPage", "Settings", ImageHelper.GetIconFromResources("Settings"))
                    
                };
                return toolbaritem;
            }
        }
    }
}
