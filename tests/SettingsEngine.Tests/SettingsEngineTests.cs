using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Common;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Helpers;
using Rallato.SettingsEngine.Layouts;
using Rallato.Shared.Nondb;
using Xunit;

public class SettingsEngineTests : IDisposable
{
    private readonly string key = ModuleForm.NewKey();

    // Startup files are kept per user, the others in the practice's data folder.
    public void Dispose()
    {
        string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        foreach (string folder in new[] { Path.Combine(appData, "Pelnero", "Cust"), Path.Combine(RegFuncs.GetDatabasePath(), "Cust") })
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, key + "*"))
                    File.Delete(file);
    }

    private string StartupFile(string baseName)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Pelnero", "Cust");
        return Directory.GetFiles(folder, baseName + ".Startup").Single();
    }

    // Job: save and apply form and control settings files.
    [Fact]
    public void FormAndControlSettingsComeBackFromTheStartupFile()
    {
        using (var saved = new ModuleForm { Bounds = new Rectangle(40, 50, 640, 480) })
        using (var restored = new ModuleForm())
        {
            saved.Split.SplitterDistance = 150;
            Assert.True(SettingsEngine.GenerateSettingFile(saved, key, ESettingFileType.Startup));

            Assert.True(SettingsEngine.ApplySettingFile(restored, key, ESettingFileType.Startup));
            Assert.Equal(new Rectangle(40, 50, 640, 480), restored.Bounds);
            Assert.Equal(saved.Split.SplitterDistance, restored.Split.SplitterDistance);
        }
    }

    // A part of the window (a field of a Rallato type that points back at the window) keeps its own
    // settings in the same file: accented text and a delay-loaded value come back as they were saved.
    [Fact]
    public void APartsSettingsComeBackWithItsWindow()
    {
        var saved = new Rallato.Tests.NotesHost();
        saved.Pane.Title = "Zo\u00eb's notes";
        saved.Pane.Spot = new Point(30, 40);
        Assert.True(SettingsEngine.GenerateSettingFile(saved, key, ESettingFileType.Startup));

        var restored = new Rallato.Tests.NotesHost();
        Assert.True(SettingsEngine.ApplySettingFile(restored, key, ESettingFileType.Startup));
        Assert.Equal("Zo\u00eb's notes", restored.Pane.Title);
        Assert.Equal(new Point(30, 40), restored.Pane.Spot);
    }

    [Fact]
    public void MissingOrUnreadableFilesAreNotApplied()
    {
        using (var form = new ModuleForm())
        {
            Assert.False(SettingsEngine.ApplySettingFile(form, key, ESettingFileType.Startup));
            Assert.True(SettingsEngine.GenerateSettingFile(form, key, ESettingFileType.Startup));
            File.WriteAllText(StartupFile(key), "<ArrayRootNode><Items><broken");
            form.Bounds = new Rectangle(5, 5, 300, 200);

            Assert.False(SettingsEngine.ApplySettingFile(form, key, ESettingFileType.Startup));
            Assert.Equal(new Rectangle(5, 5, 300, 200), form.Bounds);
        }
    }

    // Job: user, reserved and startup layouts.
    [Fact]
    public void UserAndReservedLayoutsAreListedAndAppliedByTheirKind()
    {
        using (var form = new ModuleForm())
        {
            var layouts = new LayoutManager(form, key);
            form.Split.SplitterDistance = 100;
            Assert.True(layouts.SaveCurrentLayout("Day", "me", true));
            Assert.Equal(new[] { "Day" }, form.Menu);
            form.Split.SplitterDistance = 60;
            Assert.True(SettingsEngine.GenerateSettingFile(form, key, ESettingFileType.ReservedLayout, "Front"));
            form.Split.SplitterDistance = 200;

            Assert.False(layouts.ApplyUserLayout("Front"));
            Assert.True(layouts.ApplyReservedLayout("Front"));
            Assert.Equal(60, form.Split.SplitterDistance);
            Assert.True(layouts.ApplyUserLayout("Day"));
            Assert.Equal(100, form.Split.SplitterDistance);
            Assert.False(layouts.ApplyUserLayout("Day/../Front"));
        }
    }

    [Fact]
    public void StartupLayoutFallsBackToItsBackupWhenTheDockNodeIsBad()
    {
        using (var form = new ModuleForm())
        {
            var layouts = new LayoutManager(form, key);
            form.Split.SplitterDistance = 100;
            Assert.True(layouts.SaveAsStartupLayout());
            form.Split.SplitterDistance = 180;
            Assert.True(layouts.SaveAsStartupLayout());
            string file = StartupFile(key);
            File.WriteAllText(file, File.ReadAllText(file).Replace("&lt;DockDetails", "&lt;Broken"));

            Assert.True(layouts.ApplyStartupLayout());
            Assert.Equal(100, form.Split.SplitterDistance);
        }
    }

    // Job: persist toolbar layouts (021's customisation helper reads and sets each tool's changes).
    [Fact]
    public void CustomisedToolbarsComeBackWholeFromStartupAndPlacedOnlyFromLayouts()
    {
        using (var saved = new ModuleForm())
        using (var restored = new ModuleForm())
        using (var fromLayout = new ModuleForm())
        {
            UltraToolbar standard = saved.Standard;
            RallatoCustomizationHelper.StartCustomizingToolbar(standard);
            RallatoCustomizationHelper.ChangeIndexOf(standard.Tools, standard.Tools["Save"], 0);
            RallatoCustomizationHelper.SetCustomizedCaption(standard.Tools["Open"], "Open Chart");
            RallatoCustomizationHelper.SetCustomizedVisible(standard.Tools["Print"], Infragistics.Win.DefaultableBoolean.False);
            RallatoCustomizationHelper.EndCustomizingToolbar(standard);
            saved.Toolbars.Tools["Save"].SharedProps.CustomizedShortcut = Shortcut.CtrlS;
            saved.Toolbars.Toolbars["Extra"].DockedPosition = DockedPosition.Bottom;
            Assert.True(SettingsEngine.GenerateSettingFile(saved, key, ESettingFileType.Startup));
            Assert.True(SettingsEngine.GenerateSettingFile(saved, key, ESettingFileType.Layout, "Plain"));

            Assert.True(SettingsEngine.ApplySettingFile(restored, key, ESettingFileType.Startup));
            Assert.Equal("Save,New,Open Chart", restored.ToolOrder);
            Assert.Equal(Shortcut.CtrlS, restored.Toolbars.Tools["Save"].SharedProps.ShortcutResolved);
            Assert.Equal(DockedPosition.Bottom, restored.Toolbars.Toolbars["Extra"].DockedPosition);

            Assert.True(SettingsEngine.ApplySettingFile(fromLayout, key, ESettingFileType.Layout, "Plain"));
            Assert.Equal("New,Open,Save,Print", fromLayout.ToolOrder);
            Assert.Equal(DockedPosition.Bottom, fromLayout.Toolbars.Toolbars["Extra"].DockedPosition);
        }
    }

    // Job: persist dock layouts.
    [Fact]
    public void DockPanesComeBackAndADockNodeWithoutItsValidationValueIsRefused()
    {
        using (var saved = new ModuleForm())
        using (var restored = new ModuleForm())
        using (var refused = new ModuleForm { DockValidation = "NotInTheLayout" })
        {
            DockAreaPane left = saved.Docks.DockAreas[0];
            left.Panes[1].Unpin();
            left.Size = new Size(260, 300);
            Assert.True(SettingsEngine.GenerateSettingFile(saved, key, ESettingFileType.Startup));

            Assert.True(SettingsEngine.ApplySettingFile(restored, key, ESettingFileType.Startup));
            Assert.False(restored.Docks.PaneFromKey("Notes").Pinned);
            Assert.Equal(260, restored.Docks.DockAreas[0].Size.Width);

            DockManangerNode.LastDockNodeWasValid = true;
            SettingsEngine.ApplySettingFile(refused, key, ESettingFileType.Startup);
            Assert.False(DockManangerNode.LastDockNodeWasValid);
            Assert.True(refused.Docks.PaneFromKey("Notes").Pinned);
            DockManangerNode.LastDockNodeWasValid = true;
        }
    }

    // Job: load partner plug-in dock panels (091's chart panel among them).
    [Fact]
    public void PartnerPanelsDockTheChartPanelAndDropTheOthers()
    {
        using (var host = new ChartHost())
        {
            const string smartImage = "281bfcd8-5af7-4017-82ff-aae0462c6fc0";
            host.Rows.Add(new PluginRow { GUID = smartImage, Title = "Smart Image" });
            host.Rows.Add(new PluginRow { GUID = "missing-class", Title = "Missing", ClassName = "Automator.NoSuchPanel" });
            host.Rows.Add(new PluginRow { GUID = "ledger-only", Title = "Ledger", Modules = { EPelneroModule.Ledger } });
            host.Rows.Last().Modules.Remove(EPelneroModule.Chart);

            ThirdPartyControlIntegrator.ApplyComponents(host, EPelneroModule.Chart);

            var pane = (DockableControlPane)host.DockManager.PaneFromKey(smartImage);
            Assert.IsType<Automator.ChartPanel>(pane.Control);
            Assert.Equal("Smart Image", pane.Text);
            Assert.Equal(new[] { smartImage }, host.DockHand.GetPanelList());
            Assert.Contains("missing-class", host.Removed);
            Assert.Contains("ledger-only", host.Removed);
            Assert.False(ThirdPartyControlIntegrator.AttachComponent("ledger-only"));

            // The next chart window, whose startup layout put the pane back closed: View > Windows shows it with its panel.
            using (var next = new ChartHost())
            {
                var area = new DockAreaPane(DockedLocation.DockedRight);
                next.DockManager.DockAreas.Add(area);
                var laidOut = new DockableControlPane(smartImage);
                area.Panes.Add(laidOut);
                laidOut.Close();
                ThirdPartyControlIntegrator.ApplyComponents(next, EPelneroModule.Chart);
                typeof(FormPluginHelperInfragistics).GetMethod("bt_ToolClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(next.DockHand, new object[] { next.ToolbarsManager, new ToolClickEventArgs(next.ToolbarsManager.Tools[smartImage], null) });
                Assert.True(laidOut.IsVisible);
                Assert.IsType<Automator.ChartPanel>(laidOut.Control);
            }
        }
    }
}
