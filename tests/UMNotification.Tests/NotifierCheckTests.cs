using System.Collections.Generic;
using System.Linq;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Tests;
using Xunit;

namespace UpdateManager.Notification.Shell.Tests
{
    /// <summary>
    /// The notifier's (093) check for updates, joined to 016's CoreUpdateManagerProxy as its App does (the
    /// App itself is WPF): the proxy's forms are turned into events, the progress form's event runs the
    /// check, the update list form's event reads the list that the toast would show.
    /// </summary>
    public class NotifierCheckTests : IClassFixture<UpdaterInstall>
    {
        private readonly UpdaterInstall install;

        public NotifierCheckTests(UpdaterInstall install)
        {
            this.install = install;
        }

        [Fact]
        public void CheckForUpdatesListsTheOfferedHotfixForTheToast()
        {
            install.Reset();
            var proxy = CoreUpdateManagerProxy.Inst;
            List<UpdateItem> updates = null;
            proxy.ShowOldForm = false;
            proxy.FormShowDialogFired += (s, e) =>
            {
                switch (e.FormID)
                {
                    case EFormIDs.CheckingUpdateProgressbar:
                        proxy.CheckUpdates();
                        break;
                    case EFormIDs.PelneroUpdater:
                        updates = proxy.GetUpdatesList();
                        break;
                }
            };

            var result = proxy.CoreUpdater_Main(new string[0]);

            Assert.True(result >= 0, "CoreUpdater_Main returned " + result);
            Assert.NotNull(updates);
            Assert.True(proxy.ValidSerialNumber && proxy.HasInternetConnection);
            Assert.Contains(updates, x => !x.IsInstalled && !x.IsSuspended);
            proxy.Close();
        }

        [Fact]
        public void WithAnUnreadableSerialNumberTheNotifierCannotCheck()
        {
            install.Reset();
            System.IO.File.WriteAllText(install.SettingsFile, "[General]\r\nupdatePrefsMask=not-a-serial\r\n");
            var proxy = CoreUpdateManagerProxy.Inst;
            proxy.ShowOldForm = false;

            proxy.CoreUpdater_Main(new string[0]);

            // the App's IsUnableToCheckForUpdates: "Unable to check for updates. Open Pelnero Update Manager for details."
            Assert.False(proxy.ValidSerialNumber && proxy.HasInternetConnection);
            proxy.Close();
        }
    }
}
