using System.IO;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Enums;
using Rallato.Updater.Tests;
using Xunit;

namespace UpdateManager.Shell.Tests
{
    /// <summary>
    /// The Update Manager's (192) service mode, as the Update Manager service (226) starts it
    /// (updatemanager.exe /automatic /service_autoinstall): its App (WPF) hands the arguments to 016's
    /// CoreUpdateManagerProxy with the old forms turned into events, and answers the events as below.
    /// </summary>
    public class ServiceModeTests : IClassFixture<UpdaterInstall>
    {
        private readonly UpdaterInstall install;

        public ServiceModeTests(UpdaterInstall install)
        {
            this.install = install;
        }

        [Fact]
        public void AutomaticInstallFromTheServiceInstallsTheOfferedHotfix()
        {
            install.Reset();
            var proxy = CoreUpdateManagerProxy.Inst;
            proxy.ShowOldForm = false;
            proxy.FormShowDialogFired += (s, e) =>
            {
                switch (e.FormID)
                {
                    case EFormIDs.CheckingUpdateProgressbar:
                        if (proxy.InfoObj.Feature == UpdaterFeature.CheckUpdateList || proxy.InfoObj.Feature == UpdaterFeature.ValidateEligibility)
                            proxy.CheckUpdates();
                        break;
                    case EFormIDs.UpdateStatusDisplay:
                        proxy.ProcessUpdates();
                        break;
                }
            };

            var result = proxy.CoreUpdater_Main(new[] { "/automatic", "/service_autoinstall" });
            proxy.Close();

            Assert.True(result >= 0, "CoreUpdater_Main returned " + result);
            Assert.Equal("hotfix 1", File.ReadAllText(Path.Combine(install.ExeFolder, "readme.txt")));
        }
    }
}
