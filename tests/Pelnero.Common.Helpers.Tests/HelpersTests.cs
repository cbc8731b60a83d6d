using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Pelnero.Common.Helpers;
using Xunit;

/// <summary>
/// 233's helpers. The toolbar clicks go through 061's Pendo publisher to the Pendo stand-in (port 8796,
/// App.config), which writes each event it accepts as a JSON line to a file of this test's own.
/// </summary>
public class HelpersTests : IDisposable
{
    private readonly string events = Path.GetTempFileName();
    private readonly Process service;

    public HelpersTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "PendoStandIn", "pendo_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" \"{events}\" 8796") { UseShellExecute = false });
        Thread.Sleep(1000);
    }

    public void Dispose()
    {
        service.Kill();
        service.WaitForExit();
        File.Delete(events);
    }

    [Fact]
    public void FindsProcessesByName()
    {
        var found = MockableProcess.GetProcessesByName(service.ProcessName);
        Assert.Contains(found, p => p.Id == service.Id);
        Assert.Equal(Process.GetCurrentProcess().Id, MockableProcess.GetCurrentProcess().Id);
        Assert.Empty(MockableProcess.GetProcessesByName("no-such-process-" + Guid.NewGuid().ToString("N")));
    }

    /// <summary>
    /// A click on a toolbar button with a tooltip is published with that tooltip; a button without
    /// one is not, and hooking the manager twice does not publish a click twice.
    /// </summary>
    [Fact]
    public void ToolbarClicksArePublishedWithTheirTooltip()
    {
        using (var form = new Form())
        {
            var manager = new UltraToolbarsManager { DockWithinContainer = form };
            var print = new ButtonTool("Print");
            print.SharedProps.ToolTipText = "Print the chart";
            var blank = new ButtonTool("Blank");
            manager.Tools.AddRange(new ToolBase[] { print, blank });
            var toolbar = new UltraToolbar("Main");
            manager.Toolbars.Add(toolbar);
            toolbar.Tools.AddToolRange(new[] { "Print", "Blank" });

            ToolStripPendoHelper.InitToolbarManager(manager);
            ToolStripPendoHelper.InitToolbarManager(manager);
            form.Show();
            ToolStripItem[] items = form.Controls.OfType<ToolStripPanel>().SelectMany(p => p.Controls.OfType<ToolStrip>()).SelectMany(s => s.Items.Cast<ToolStripItem>()).ToArray();
            items.Single(i => i.Name == "Blank").PerformClick();
            items.Single(i => i.Name == "Print").PerformClick();
        }

        string[] lines = new string[0];
        for (int i = 0; i < 50 && lines.Length == 0; i++)
        {
            Thread.Sleep(200);
            lines = File.ReadAllLines(events);
        }
        Thread.Sleep(500);
        lines = File.ReadAllLines(events);
        string line = Assert.Single(lines);
        Assert.Contains("\"event\": \"Toolbar.Infragistics_ButtonClicked\"", line);
        Assert.Contains("\"Tooltip\": \"Print the chart\"", line);
    }
}
