using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace WebSyncReminder.Tests
{
    /// <summary>
    /// The tray context as the program starts it, its schedule check run as a timer tick does, the
    /// dialogs it opens answered as a user would. Settings are the user's registry values, kept
    /// and put back around each test; the INF file is a temporary one that General\Path names.
    /// </summary>
    public class WebSyncReminderTests : IDisposable
    {
        private const string Pelnero = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "websync-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly object oldPath, oldExePath;

        public WebSyncReminderTests()
        {
            Directory.CreateDirectory(folder);
            oldPath = Registry.CurrentUser.OpenSubKey(Pelnero + "General")?.GetValue("Path");
            oldExePath = Registry.CurrentUser.OpenSubKey(Pelnero + "General")?.GetValue("ExePath");
            Set("General", "Path", folder);
            Set("General", "ExePath", folder);
            Registry.CurrentUser.DeleteSubKeyTree(Pelnero + @"IDENT\WebSync", false);
            File.WriteAllText(folder + "RallatoData.inf", "[General]\nData_Version=100\n");
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Pelnero + @"IDENT\WebSync", false);
            using (var general = Registry.CurrentUser.CreateSubKey(Pelnero + "General"))
            {
                if (oldPath == null) general.DeleteValue("Path", false); else general.SetValue("Path", oldPath);
                if (oldExePath == null) general.DeleteValue("ExePath", false); else general.SetValue("ExePath", oldExePath);
            }
            Directory.Delete(folder, true);
        }

        private static void Set(string section, string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pelnero + section))
                key.SetValue(name, value);
        }

        private static object WebSync(string name) => Registry.CurrentUser.OpenSubKey(Pelnero + @"IDENT\WebSync")?.GetValue(name);

        /// <summary>A daily sync at 00:01 with nothing done yet; the account is valid.</summary>
        private static void DueDaily()
        {
            Set(@"IDENT\WebSync", "ValidAccount", 1);
            Set(@"IDENT\WebSync", "StartTime", 1);
        }

        /// <summary>Runs one schedule check; each dialog it opens is handed to answer.</summary>
        private static void Tick(WebSyncReminderContext context, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    answer(form);
            };
            timer.Start();
            try
            {
                typeof(WebSyncReminderContext).GetMethod("TimerEventProcessor", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(context, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                timer.Dispose();
            }
        }

        private static void Click(Form form, string button) => ((Button)form.Controls.Find(button, true)[0]).PerformClick();

        [Fact]
        public void DueReminderCancelledCountsTodayAsDone()
        {
            // The daily start (00:01) is past only from 00:02 on: a run in a day's first minutes waits for it.
            while (DateTime.Now.Hour == 0 && DateTime.Now.Minute < 2)
                System.Threading.Thread.Sleep(1000);
            DueDaily();
            string shown = null;
            using (var context = new WebSyncReminderContext())
                Tick(context, form => { shown = form.Name; Click(form, "btnCancel"); });

            Assert.Equal("ReminderForm", shown);
            Assert.Equal(1, WebSync("Success"));
            Assert.Equal(DateTime.Now.Date, DateTime.Parse((string)WebSync("LastDone")).Date);
        }

        [Fact]
        public void RecentSyncOnAnotherWorkstationIsWarnedAboutAndCanBeTurnedOff()
        {
            DueDaily();
            Set(@"IDENT\WebSync", "Interval", 24);
            Set(@"IDENT\WebSync", "LastDone", DateTime.Now.AddDays(-2).ToString());
            // Inside the 24-hour interval, yet over an hour ago: a run from the last hour counts as one that may still be going.
            DateTime lastRun = DateTime.Now.AddHours(-2);
            File.AppendAllText(folder + "RallatoData.inf", "[WebSync]\nLastRun=" + lastRun.ToString("MM/dd/yyyy HH:mm:ss") + " FRONTDESK\n");
            string warning = null;

            using (var context = new WebSyncReminderContext())
                Tick(context, form =>
                {
                    if (form.Name == "ReminderForm")
                        Click(form, "btnOK");
                    else if (form.Name == "WebSyncWarning")
                    {
                        warning = form.Controls.Find("lblWarning", true)[0].Text;
                        ((CheckBox)form.Controls.Find("cbDoNotPrompt", true)[0]).Checked = true;
                        Click(form, "btnNo");
                    }
                });

            Assert.Equal("A WebSync was performed on " + lastRun.ToShortDateString() + " at " + lastRun.ToShortTimeString() + " from the [FRONTDESK] workstation.", warning);
            Assert.Equal(0, WebSync("StartTime"));
            Assert.Equal(0, WebSync("Interval"));
        }

        [Fact]
        public void RunNowFromTheTrayStopsAtTheSignatureCheck()
        {
            string exe = folder + "WebSyncReminderExe.exe";
            File.WriteAllText(exe, "#!/bin/sh\ntouch \"" + exe + ".ran\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();

            using (var context = new WebSyncReminderContext())
            {
                var item = (MenuItem)typeof(WebSyncReminderContext).GetField("websyncContextMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context);
                item.PerformClick();
            }

            System.Threading.Thread.Sleep(500);
            Assert.False(File.Exists(exe + ".ran"));
        }

        [Fact]
        public void ChangedDataVersionEndsTheTrayApp()
        {
            bool ended = false;
            using (var context = new WebSyncReminderContext())
            {
                context.ThreadExit += delegate { ended = true; };
                Tick(context, form => { });
                Assert.False(ended);

                File.WriteAllText(folder + "RallatoData.inf", "[General]\nData_Version=101\n");
                Tick(context, form => { });
                Assert.True(ended);
            }
        }
    }
}
