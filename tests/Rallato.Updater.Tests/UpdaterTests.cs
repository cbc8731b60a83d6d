using System;
using System.IO;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using Xunit;

namespace Rallato.Updater.Tests
{
    public class UpdaterTests : IClassFixture<UpdaterInstall>
    {
        private readonly UpdaterInstall install;

        public UpdaterTests(UpdaterInstall install)
        {
            this.install = install;
        }

        private static IIocContainer SilentContainer()
        {
            var container = new IocContainer();
            container.RegisterMessageService(true);
            container.RegisterSettingsProvider(true);
            container.RegisterAppModeSettingsProvider(InstallationInfoMode.UiMode, true, false, string.Empty);
            return container;
        }

        [Fact]
        public void CheckingForAutomaticUpdatesFindsTheOfferedHotfix()
        {
            install.Reset();
            var info = new InstallationInfo(SilentContainer());
            var logic = new BusinessLogic(info);

            Assert.Equal(1, logic.CheckAutoUpdatesAvailable(false));
            info.Close();
        }

        [Fact]
        public void WithoutAValidSerialNumberNoUpdateIsOffered()
        {
            install.Reset();
            File.WriteAllText(install.SettingsFile, "[General]\r\nupdatePrefsMask=not-a-serial\r\n");
            var info = new InstallationInfo(SilentContainer());

            Assert.Equal(0, new BusinessLogic(info).CheckAutoUpdatesAvailable(false));
            info.Close();
        }

        [Fact]
        public void SuspendedUpdateIsHiddenUntilItsPeriodEnds()
        {
            var container = SilentContainer();
            var item = new LocalUpdateItem(new ServiceUpdateItems("PKG1", "F", "", "", "", "", "Hotfix", "F", "1", "", "", "0", "F", "F", "T", "F", "T", "", "", "Hotfix"));
            var list = new System.Collections.Generic.List<LocalUpdateItem> { item };
            var settingsFile = Path.Combine(install.Root, "suspend.ini");

            var provider = new SuspendedUpdatesProvider(settingsFile, container);
            Assert.NotEqual(0, provider.Suspend("PKG1", PostponePeriod.Week));
            var reread = new SuspendedUpdatesProvider(settingsFile, container);
            reread.Initialize(list);
            Assert.True(reread.IsSuspended("PKG1"));

            // A suspension that ends today has expired.
            provider.Suspend("PKG1", PostponePeriod.None);
            reread.CheckSuspendExpired("PKG1");
            Assert.False(reread.IsSuspended("PKG1"));
        }

        [Fact]
        public void PostponedAutomaticCheckResumes()
        {
            var settings = new AutoDownloadSettingsProvider(Path.Combine(install.Root, "postpone.ini"), SilentContainer());

            settings.PostponeAutoCheckForUpdates(PostponePeriod.Week);
            Assert.True(settings.IsAutoCheckForUpdatesPostponed());
            Assert.True(settings.IsPostponeAutoCheckForUpdatesSettingsValid());

            settings.ResumeAutoCheckForUpdates();
            Assert.False(settings.IsAutoCheckForUpdatesPostponed());
        }

        [Fact]
        public void CheckJustStartedUnderADotSeparatedLocaleIsNotStartedAgain()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fi-FI");
                var settings = new AutoDownloadSettingsProvider(Path.Combine(install.Root, "autocheck.ini"), SilentContainer());
                settings.WriteCheckForUpdateStatus(AutoCheckForUpdateStatuses.InProgress);
                settings.WriteCheckForUpdateDateAndTime(DateTime.Now);
                Assert.False(settings.IsAutoCheckForUpdatesNeededToday());

                // Another workstation sharing the settings file, with a Buddhist-calendar locale.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                Assert.False(settings.IsAutoCheckForUpdatesNeededToday());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AutomaticInstallTimeKeepsHalfAnHourFromTheOtherTasks()
        {
            var validator = SilentContainer().ResolveScheduledUpdatesTimeValidator();

            Assert.True(validator.ScheduledTimeIsValid("600", "630", "OFF"));
            Assert.False(validator.ScheduledTimeIsValid("600", "OFF", "620"));
            // Around midnight: 23:55 is within half an hour of 00:10.
            Assert.False(validator.ScheduledTimeIsValid("1435", "10", ""));
        }

        [Fact]
        public void SerialNumberStoredInTheSettingsFileReadsBack()
        {
            var provider = SilentContainer().GetSerialNumberProvider(Path.Combine(install.Root, "serial.ini"));

            provider.WriteSerialNumberToAutoDlSettings(UpdaterInstall.Serial);

            Assert.True(provider.TryGetSerialNumberFromFile(out var serial));
            Assert.Equal(UpdaterInstall.Serial, serial);
            Assert.True(provider.IsValidSerialNumber && provider.IsUSSerialNumber);
        }

        [Fact]
        public void CheckingTheServersUpdatesListKeepsItsPackages()
        {
            install.Reset();
            var patches = Path.Combine(install.CommonFolder, "Installs", "Patches.enc");
            File.WriteAllText(patches, new ObfuscationService().Obfuscate("[PKG1]\r\nRequiredPMVersion=6.0.0.0\r\nInstallOrder=1\r\nInstalled=T\r\n"));

            Assert.True(SilentContainer().ResolvePatchesFileHelper().ValidatePatchesFile(patches, patches, Path.Combine(install.ExeFolder, "Logs", "Patches.enc")));
            Assert.Contains("Installed=T", new ObfuscationService().DeObfuscate(File.ReadAllText(patches)));
        }

        [Fact]
        public void UpdateManagerDownloadsAndInstallsTheHotfix()
        {
            install.Reset();
            Assert.Equal(0, install.RunUpdateManager("/automatic /silent"));

            Assert.Equal("hotfix 1", File.ReadAllText(Path.Combine(install.ExeFolder, "readme.txt")));
            // The server's list of updates (Patches.enc) records the package as installed.
            var patches = new ObfuscationService().DeObfuscate(File.ReadAllText(Path.Combine(install.CommonFolder, "Installs", "Patches.enc")));
            Assert.Contains("Installed=T", patches);
        }
    }
}
