using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The run mode taken from the command line, registered once at startup.
    /// </summary>
    public class AppModeSettingsProvider : IAppModeSettingsProvider
    {
        public AppModeSettingsProvider(InstallationInfoMode mode, bool isAutomatic, bool isRestarted, string packageLocation)
        {
            InstallationInfoMode = mode;
            IsAutomaticMode = isAutomatic;
            IsRestartedUpdater = isRestarted;
            PackageLocation = packageLocation;
        }

        public bool IsAutomaticMode { get; }
        public bool IsRestartedUpdater { get; }
        public InstallationInfoMode InstallationInfoMode { get; }
        public string PackageLocation { get; }
    }
}
