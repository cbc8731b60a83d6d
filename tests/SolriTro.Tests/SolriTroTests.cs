using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using SolriTro.BusinessLogic;
using SolriTro.Enums;
using SolriTro.Interfaces;
using SolriTro.UI;
using Xunit;

namespace SolriTro.Tests
{
    /// <summary>
    /// The program's services as its IocContainer builds them, with the suite folder in a temporary
    /// folder and the message boxes recorded instead of shown.
    /// </summary>
    internal class TestContainer : IIocContainer, ISettingsProvider, IMessageService
    {
        private readonly IocContainer real = new IocContainer();
        private ILaunchApplicationService launch;
        private IRegistryHelper registry;
        private ISystemStartupConfigurationHelper helper;
        public readonly List<string> Messages = new List<string>();
        public string EXEPath { get; } = Path.Combine(Path.GetTempPath(), "solritro-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        public bool IsRallatoServer => false;

        public ILaunchApplicationService ResolveLaunchApplicationService() => launch ?? (launch = new LaunchApplicationService(this));
        public IRegistryHelper ResolveRegistryHelper() => registry ?? (registry = new RegistryHelper(this));
        public IMessageService ResolveMessageService() => this;
        public ISystemStartupConfigurationHelper ResolveSystemStartupConfigurationHelper() => helper ?? (helper = new SystemStartupConfigurationHelper(this));
        public ISettingsProvider ResolveSettingsProvider() => this;
        public IProcessHelper ResolveProcessHelper() => real.ResolveProcessHelper();
        public ISystemHelper ResolveSystemHelper() => real.ResolveSystemHelper();

        public void ShowError(string error) => Messages.Add(error);
        public void ShowWarning(string messageText, string caption) => Messages.Add(messageText);
        public bool AskRetry(string messageText) { Messages.Add(messageText); return false; }

        /// <summary>An unsigned program in the suite folder that leaves a marker file when it runs.</summary>
        public string InstallUnsigned(string exe)
        {
            Directory.CreateDirectory(EXEPath);
            string path = EXEPath + exe;
            File.WriteAllText(path, "#!/bin/sh\ntouch \"" + path + ".ran\"\n");
            return path;
        }
    }

    public class SolriTroTests : IDisposable
    {
        private const string Product = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
        private const string Run = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private readonly TestContainer container = new TestContainer();
        private readonly ISystemStartupConfigurationHelper helper;

        public SolriTroTests()
        {
            Cleanup();
            helper = container.ResolveSystemStartupConfigurationHelper();
        }

        public void Dispose()
        {
            Cleanup();
            if (Directory.Exists(container.EXEPath))
                Directory.Delete(container.EXEPath, true);
        }

        private static void Cleanup()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Product + "Autorun", false);
            Registry.LocalMachine.DeleteSubKeyTree(Product + "Autorun", false);
            using (var general = Registry.CurrentUser.CreateSubKey(Product + "General"))
            {
                general.DeleteValue("PromptedForStartup", false);
                general.DeleteValue("PromptedForStartupSettings", false);
            }
            using (var run = Registry.CurrentUser.CreateSubKey(Run))
            {
                run.DeleteValue("SolriTro", false);
                run.DeleteValue("WebSyncReminder.exe", false);
            }
        }

        private static object Autorun(string name) => Registry.CurrentUser.OpenSubKey(Product + "Autorun")?.GetValue(name);

        [Fact]
        public void AutorunStopsAtTheSignatureCheckAndSkipsAppsNotInstalled()
        {
            string exe = container.InstallUnsigned("WebSyncReminder.exe");
            helper.ConfigureApplicationToLaunchOnStartup(StartupApplication.WebSyncReminder);
            helper.ConfigureApplicationToLaunchOnStartup(StartupApplication.UMNotification);

            Assert.False(helper.RunConfiguredApplications());
            Assert.Equal(new[] { "Error launching application: " + exe }, container.Messages);
            Assert.False(File.Exists(exe + ".ran"));

            helper.RemoveApplicationFromStartup(StartupApplication.WebSyncReminder);
            Assert.True(helper.RunConfiguredApplications());
        }

        [Fact]
        public void FirstSettingsDialogSavesEveryAppAndTheWindowsStartupEntry()
        {
            using (var form = new SystemStartupSettings(container))
            {
                form.Show();
                Assert.False(form.Controls.Find("cancelButton", true)[0].Enabled);
                ((CheckBox)form.Controls.Find("quickLaunchCheckBox", true)[0]).Checked = false;
                ((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
            }

            Assert.Equal(1, Autorun("WebSyncReminder"));
            Assert.Equal(0, Autorun("RallatoQuickLaunch"));
            Assert.Equal(1, Autorun("UMNotification"));
            Assert.True(helper.IsPromptedOnStartup());
            Assert.Equal("\"" + container.EXEPath + "SolriTro.exe\" /autorun", Registry.CurrentUser.OpenSubKey(Run).GetValue("SolriTro"));
            Assert.Empty(container.Messages);
        }

        [Fact]
        public void OldRunKeyEntriesBecomeAutorunSettings()
        {
            using (var run = Registry.CurrentUser.CreateSubKey(Run))
                run.SetValue("WebSyncReminder.exe", container.EXEPath + "WebSyncReminder.exe");

            helper.ConvertOldStartupSettings();

            Assert.True(helper.IsApplicationStartupEnabled(StartupApplication.WebSyncReminder));
            Assert.False(helper.IsApplicationStartupEnabled(StartupApplication.RallatoQuickLaunch));
            Assert.True(helper.IsApplicationStartupEnabled(StartupApplication.UMNotification));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Run).GetValue("WebSyncReminder.exe"));
            Assert.True(helper.IsPromptedOnStartup());
        }

        [Fact]
        public void AppsTheUpdaterStoppedAreRelaunchedForThisUserOnly()
        {
            string me = WindowsIdentity.GetCurrent().Name.ToUpperInvariant();
            string exe = container.InstallUnsigned("WebSyncReminder.exe");
            using (var autorun = Registry.LocalMachine.CreateSubKey(Product + "Autorun"))
            {
                autorun.SetValue("WebSyncReminderRunForUsers", me + ";OTHERUSER");
                autorun.SetValue("RallatoQuickLaunchRunForUsers", "OTHERUSER;" + me);
                autorun.SetValue("AppLauncherRunForUsers", "OTHERUSER");
            }

            helper.RunApplicationsFailedToRelaunch();

            // The unsigned program is refused and its users kept; the one not installed is done.
            Assert.Equal(new[] { "Error launching application: " + exe }, container.Messages);
            using (var autorun = Registry.LocalMachine.OpenSubKey(Product + "Autorun"))
            {
                Assert.Equal(me + ";OTHERUSER", autorun.GetValue("WebSyncReminderRunForUsers"));
                Assert.Equal("OTHERUSER", autorun.GetValue("RallatoQuickLaunchRunForUsers"));
                Assert.Equal("OTHERUSER", autorun.GetValue("AppLauncherRunForUsers"));
            }
        }
    }
}
