/*
 * Manages docked panels and menus keyed by string: create, remove and show them, assign plugin
 * controls, add shortcuts, list panels and clean up.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Common.Forms
{
    public interface IDockingPluginHelper
    {
        bool AssignControlToPanel(string key, IBaseFormPlugIn dockMe);
        bool PanelExist(string key);
        bool CreatePanel(string key);
        bool RemovePanel(string key);
        void CreatePanelShortcut(I3rdPartyPluginInfo plugin, string menuKey);
        void ShowPanel(string key);
        bool CreateMenu(string key, List<ToolStripItem> items);
        bool RemoveMenu(string key);
        void CleanupPanels();
        bool PanelVisible(string key);
        List<string> GetPanelList();
        //Transition
        void CollapseAddedPanes();
        void RestoreCollapsedPanes();
    }
}
