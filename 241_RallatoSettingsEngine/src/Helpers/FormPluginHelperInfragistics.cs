using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Brivino.Logging;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Common.Forms;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// Docks partner plug-ins in a form that uses the dock and toolbars managers: each plug-in gets
    /// a control pane keyed by its GUID (in the form's default dock area) and a button of the same
    /// key in a menu of the form, which shows the pane again once it was closed.
    /// </summary>
    public class FormPluginHelperInfragistics : IDockingPluginHelper
    {
        private static readonly ILog log = Logging.MakeLogger<FormPluginHelperInfragistics>();

        private UltraDockManager _dockManager;
        private DockAreaPane _defaultArea;
        private readonly List<string> _panels = new List<string>();
        private readonly List<string> _collapsed = new List<string>();
        private readonly Dictionary<string, ToolStripItem> _menuItems = new Dictionary<string, ToolStripItem>();

        public FormPluginHelperInfragistics(UltraDockManager dockManager, DockAreaPane defaultArea, UltraToolbarsManager toolbarsManager)
        {
            SetDockData(dockManager, toolbarsManager, defaultArea);
        }

        /// <summary>The form's toolbars manager; the chart panel reaches it by reflection.</summary>
        internal UltraToolbarsManager TBManager { get; private set; }

        /// <summary>Points the helper at the form's managers and default area, which the form may rebuild.</summary>
        public void SetDockData(UltraDockManager dockManager, UltraToolbarsManager toolbarsManager, DockAreaPane defaultArea)
        {
            if (TBManager != null)
                TBManager.ToolClick -= bt_ToolClick;
            _dockManager = dockManager;
            _defaultArea = defaultArea;
            TBManager = toolbarsManager;
            if (TBManager != null)
                TBManager.ToolClick += bt_ToolClick;
        }

        private DockableControlPane GetPane(string key)
        {
            return _dockManager?.PaneFromKey(key) as DockableControlPane;
        }

        public bool PanelExist(string key)
        {
            DockableControlPane pane = GetPane(key);
            return pane != null && pane.Parent != null;
        }

        /// <summary>Adds an empty pane for the plug-in to the default area (docked right when the form has none).</summary>
        public bool CreatePanel(string key)
        {
            if (_dockManager == null)
                return false;
            // A pane that a layout put back is the plug-in's too: its menu button shows it.
            if (!_panels.Contains(key))
                _panels.Add(key);
            if (PanelExist(key))
                return true;

            if (_defaultArea == null || !_dockManager.DockAreas.Contains(_defaultArea))
            {
                _defaultArea = new DockAreaPane(DockedLocation.DockedRight) { ChildPaneStyle = ChildPaneStyle.TabGroup };
                _dockManager.DockAreas.Add(_defaultArea);
            }
            DockableControlPane pane = GetPane(key) ?? new DockableControlPane(key);
            _defaultArea.Panes.Add(pane);
            return true;
        }

        public bool AssignControlToPanel(string key, IBaseFormPlugIn dockMe)
        {
            DockableControlPane pane = GetPane(key);
            Control control = dockMe as Control;
            if (pane == null || control == null)
            {
                log.Error("Plug-in " + key + " has no panel or is not a control");
                return false;
            }
            control.Visible = true;
            pane.Control = control;
            return true;
        }

        public bool RemovePanel(string key)
        {
            DockableControlPane pane = GetPane(key);
            if (pane != null && pane.Parent != null)
                pane.Parent.Panes.Remove(pane);
            _panels.Remove(key);
            _collapsed.Remove(key);
            RemoveTool(key);
            return true;
        }

        /// <summary>Names the plug-in's pane and adds its button to the menu with the given key.</summary>
        public void CreatePanelShortcut(I3rdPartyPluginInfo plugin, string menuKey)
        {
            DockableControlPane pane = GetPane(plugin.GUID);
            if (pane != null)
            {
                pane.Text = plugin.Title;
                pane.TextTab = plugin.Title;
            }
            if (TBManager == null)
                return;

            if (!TBManager.Tools.Exists(plugin.GUID))
            {
                ButtonTool button = new ButtonTool(plugin.GUID);
                TBManager.Tools.Add(button);
                button.SharedProps.Caption = plugin.Title;
            }
            if (TBManager.Tools.Exists(menuKey) && TBManager.Tools[menuKey] is PopupMenuTool menu && !menu.Tools.Exists(plugin.GUID))
                menu.Tools.AddTool(plugin.GUID);
        }

        public void ShowPanel(string key)
        {
            GetPane(key)?.Show();
        }

        public bool PanelVisible(string key)
        {
            DockableControlPane pane = GetPane(key);
            return pane != null && pane.Parent != null && pane.IsVisible;
        }

        /// <summary>A menu of the plug-in's own items, on the form's main menu bar.</summary>
        public bool CreateMenu(string key, List<ToolStripItem> items)
        {
            if (TBManager == null || items == null)
                return false;
            RemoveMenu(key);
            PopupMenuTool menu = new PopupMenuTool(key);
            TBManager.Tools.Add(menu);
            foreach (ToolStripItem item in items)
            {
                string itemKey = key + "." + (string.IsNullOrEmpty(item.Name) ? item.Text : item.Name);
                if (TBManager.Tools.Exists(itemKey))
                    continue;
                ButtonTool button = new ButtonTool(itemKey);
                TBManager.Tools.Add(button);
                button.SharedProps.Caption = item.Text;
                _menuItems[itemKey] = item;
                menu.Tools.AddTool(itemKey);
            }
            UltraToolbar mainMenu = TBManager.Toolbars.FirstOrDefault(t => t.IsMainMenuBar);
            mainMenu?.Tools.AddTool(key);
            return true;
        }

        public bool RemoveMenu(string key)
        {
            if (TBManager == null || !TBManager.Tools.Exists(key))
                return false;
            foreach (string itemKey in _menuItems.Keys.Where(k => k.StartsWith(key + ".")).ToList())
            {
                _menuItems.Remove(itemKey);
                RemoveTool(itemKey);
            }
            RemoveTool(key);
            return true;
        }

        /// <summary>Takes out the panes whose plug-in never got attached.</summary>
        public void CleanupPanels()
        {
            foreach (string key in _panels.ToList())
            {
                DockableControlPane pane = GetPane(key);
                if (pane == null || pane.Control == null)
                    RemovePanel(key);
            }
        }

        public List<string> GetPanelList()
        {
            return new List<string>(_panels);
        }

        /// <summary>Closes the plug-in panes that are shown, to be shown again by RestoreCollapsedPanes.</summary>
        public void CollapseAddedPanes()
        {
            foreach (string key in _panels)
            {
                if (PanelVisible(key))
                {
                    _collapsed.Add(key);
                    GetPane(key).Close();
                }
            }
        }

        public void RestoreCollapsedPanes()
        {
            foreach (string key in _collapsed)
                ShowPanel(key);
            _collapsed.Clear();
        }

        /// <summary>A plug-in's button shows its pane; a plug-in menu's item runs the plug-in's own item.</summary>
        private void bt_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e?.Tool == null)
                return;
            if (_panels.Contains(e.Tool.Key))
                ShowPanel(e.Tool.Key);
            else if (_menuItems.TryGetValue(e.Tool.Key, out ToolStripItem item))
                item.PerformClick();
        }

        private void RemoveTool(string key)
        {
            if (TBManager == null)
                return;
            foreach (UltraToolbar toolbar in TBManager.Toolbars)
                RemoveFrom(toolbar.Tools, key);
            foreach (PopupMenuTool menu in TBManager.Tools.OfType<PopupMenuTool>())
                RemoveFrom(menu.Tools, key);
            if (TBManager.Tools.Exists(key))
                TBManager.Tools.Remove(TBManager.Tools[key]);
        }

        private static void RemoveFrom(ToolsCollection tools, string key)
        {
            if (tools.Exists(key))
                tools.Remove(tools[key]);
        }
    }
}
