using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallato.QuickLaunch;
using Xunit;

namespace RallatoQuickLaunch.Tests
{
    /// <summary>The tray menu of the quick launch form, opened as a right click on its icon opens it (needs a display).</summary>
    public class QuickLaunchTests
    {
        static ContextMenuStrip OpenTrayMenu(MainForm form)
        {
            var icon = (NotifyIcon)typeof(MainForm).GetField("MenuNotifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            ContextMenuStrip menu = icon.ContextMenuStrip;
            menu.Show(0, 0);
            return menu;
        }

        static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            return items.Cast<ToolStripItem>().SingleOrDefault(i => i.Text == text);
        }

        [Fact]
        public void TrayMenuOffersOnlyTheInstalledModules()
        {
            using (var form = new MainForm())
            {
                ToolStripItemCollection items = OpenTrayMenu(form).Items;
                // The test folder holds Chart.exe (243) but not ApptBook.exe.
                Assert.True(Item(items, "Appointment List").Available);
                Assert.False(Item(items, "Appointment Book")?.Available ?? false);
                Assert.True(Item(items, "Chart").Available);
                Assert.True(Item(items, "Family File").Available);
                var clock = (ToolStripMenuItem)Item(items, "Time Clock");
                Assert.True(Item(clock.DropDownItems, "Employee Clock In/Out").Enabled);
            }
        }

        [Fact]
        public void TimeClockEntriesAreDisabledWhileTheTimeClockRuns()
        {
            // The running time clock holds the mutex on its own thread.
            var held = new ManualResetEvent(false);
            var done = new ManualResetEvent(false);
            var timeClock = new Thread(() =>
            {
                using (var running = new Mutex(true, @"RallatoTimeClockMutex"))
                {
                    held.Set();
                    done.WaitOne();
                    running.ReleaseMutex();
                }
            });
            timeClock.Start();
            held.WaitOne();
            try
            {
                using (var form = new MainForm())
                {
                    var clock = (ToolStripMenuItem)Item(OpenTrayMenu(form).Items, "Time Clock");
                    Assert.False(Item(clock.DropDownItems, "Employee Clock In/Out").Enabled);
                    Assert.False(Item(clock.DropDownItems, "Time Clock Setup").Enabled);
                }
            }
            finally
            {
                done.Set();
                timeClock.Join();
            }
        }
    }
}
