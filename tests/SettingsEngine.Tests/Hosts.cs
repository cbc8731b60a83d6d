using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Common;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Rallato.Common.PartnerComponents;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Helpers;
using Rallato.SettingsEngine.Layouts;

// A module window as the modules join the settings engine: its form, a splitter, its toolbars and
// dock panes, saved and applied through GetSaveSettings / ApplySavedSettings.
public class ModuleForm : Form, ILayoutMananger
{
    public readonly SplitContainer Split = new SplitContainer { Name = "split", Dock = DockStyle.Fill };
    public readonly UltraToolbarsManager Toolbars = new UltraToolbarsManager();
    public readonly UltraDockManager Docks = new UltraDockManager();
    public string[] Menu = new string[0];
    public string DockValidation = " ";

    public ModuleForm()
    {
        StartPosition = FormStartPosition.Manual;
        Bounds = new Rectangle(20, 20, 800, 500);
        Controls.Add(Split);
        Toolbars.DockWithinContainer = this;
        foreach (var key in new[] { "New", "Open", "Save", "Print" })
        {
            var tool = new ButtonTool(key);
            Toolbars.Tools.Add(tool);
            tool.SharedProps.Caption = key;
        }
        var standard = Toolbars.Toolbars.AddToolbar("Standard");
        standard.Tools.AddToolRange(new[] { "New", "Open", "Save", "Print" });
        Toolbars.Toolbars.AddToolbar("Extra").Tools.AddTool("Print");
        Docks.HostControl = this;
        var left = new DockAreaPane(DockedLocation.DockedLeft) { Size = new Size(200, 300) };
        Docks.DockAreas.Add(left);
        left.Panes.Add(new DockableControlPane("Patients", "Patients", new ListBox()));
        left.Panes.Add(new DockableControlPane("Notes", "Notes", new TextBox()));
    }

    public UltraToolbar Standard => Toolbars.Toolbars["Standard"];

    public string ToolOrder => string.Join(",", Standard.Tools.Where(t => t.VisibleResolved).Select(t => t.CaptionResolved));

    public SettingsArray GetSaveSettings()
    {
        var settings = new SettingsArray();
        settings.AddFormInfo(this, true, true);
        settings.AddControlState(Split);
        settings.AddUtlraToolbarMananger(Toolbars);
        settings.AddDockManagerState(Docks);
        return settings;
    }

    public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
    {
        settings.ApplyFormInfo(this);
        settings.ApplyControlState(Split);
        settings.ApplyUtlraToolbarMananger(info, Toolbars);
        settings.ApplyDockManagerState(Docks, DockValidation);
    }

    public void RefreshMenuItems(string[] items) { Menu = items; }

    public void FinalizeLayout() { }

    public static string NewKey() => "T" + Guid.NewGuid().ToString("N");
}

public class HostBroker : StandardBroker { }

// The partner component row as the practice database keeps it, loaded as 018's record loads it
// once its native file check (not stood in) has passed.
public class PluginRow : I3rdPartyPluginInfo
{
    public string AssemblyName { get; set; } = "Automator";
    public string AssemblyDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
    public string ClassName { get; set; } = "Automator.ChartPanel";
    public string GUID { get; set; }
    public string Title { get; set; }
    public EPartnerComponentState ComponentState { get; set; } = EPartnerComponentState.Enabled;
    public bool Dockable { get; set; } = true;
    public List<EPelneroModule> Modules { get; set; } = new List<EPelneroModule> { EPelneroModule.Chart };
    public object Instance { get; private set; }

    public bool Instantiate()
    {
        Type type = Assembly.LoadFrom(Path.Combine(AssemblyDirectory, AssemblyName + ".dll")).GetType(ClassName);
        Instance = type == null ? null : Activator.CreateInstance(type);
        return Instance != null;
    }

    public void KillInstance() { Instance = null; }
}

// The chart window's part of the partner loader (243's ChartForm): its managers and dock helper.
public class ChartHost : Form, I3rdPartyPluggable
{
    public readonly UltraDockManager DockManager = new UltraDockManager();
    public readonly UltraToolbarsManager ToolbarsManager = new UltraToolbarsManager();
    private readonly IDockingPluginHelper _dockHand;
    private readonly StandardBroker _broker = new HostBroker();
    public readonly List<I3rdPartyPluginInfo> Rows = new List<I3rdPartyPluginInfo>();
    public readonly List<string> Removed = new List<string>();

    public ChartHost()
    {
        ToolbarsManager.DockWithinContainer = this;
        var view = new PopupMenuTool("ViewWindowsSubMenu");
        ToolbarsManager.Tools.Add(view);
        var main = ToolbarsManager.Toolbars.AddToolbar("Main");
        main.IsMainMenuBar = true;
        main.Tools.AddTool("ViewWindowsSubMenu");
        DockManager.HostControl = this;
        var top = new DockAreaPane(DockedLocation.DockedTop) { Size = new Size(900, 300) };
        DockManager.DockAreas.Add(top);
        _dockHand = new FormPluginHelperInfragistics(DockManager, top, ToolbarsManager);
    }

    public IDockingPluginHelper DockHand => _dockHand;
    public bool CreatePluginDock(string key) => _dockHand.CreatePanel(key);
    public bool CreatePluginMenu(string key, List<ToolStripItem> items) => _dockHand.CreateMenu(key, items);
    public bool RemovePlugin(string key) { Removed.Add(key); return _dockHand.RemovePanel(key); }
    public bool AttachPlugin(string key, IBaseFormPlugIn pluginObj) => _dockHand.AssignControlToPanel(key, pluginObj);
    public IRallatoIntegrationBroker OldBroker => null;
    public IStandardBroker Broker => _broker;
    public List<I3rdPartyPluginInfo> GetPlugins() => Rows;
    public void CreatePluginPanelEntry(I3rdPartyPluginInfo plugin) => _dockHand.CreatePanelShortcut(plugin, "ViewWindowsSubMenu");
    public bool PanelVisible(string key) => _dockHand.PanelVisible(key);
    public void FinalizePlugins() => _dockHand.CleanupPanels();
}

namespace Rallato.Tests
{
    // A module window and one of its parts, each keeping its own settings; the part points back at
    // its window, as the engine walks the fields of Rallato types.
    public class NotesHost : ISettingEngineAware
    {
        public readonly NotesPane Pane = new NotesPane();

        public NotesHost() { Pane.Host = this; }

        public SettingsArray GetSaveSettings() => new SettingsArray();

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings) { }
    }

    public class NotesPane : ISettingEngineAware
    {
        public NotesHost Host;
        public string Title = "";
        public Point Spot;

        public SettingsArray GetSaveSettings()
        {
            var settings = new SettingsArray();
            settings.AddItem("Title", Title);
            settings.AddDelayLoadXMLItem("Spot", Spot);
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            Title = settings.GetItem<string>("Title");
            Spot = settings.GetItem<Point>("Spot");
        }
    }
}
