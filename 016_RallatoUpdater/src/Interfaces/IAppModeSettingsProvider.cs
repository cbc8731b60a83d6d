/*
 * Exposes how the updater was started: automatic or restarted flags, run mode and package
 * location.
 */
using Rallato.Updater.Enums;

namespace Rallato.Updater.Interfaces
{
    public interface IAppModeSettingsProvider
    {
        bool IsAutomaticMode { get; }
        bool IsRestartedUpdater { get; }
        InstallationInfoMode InstallationInfoMode { get; }
        string PackageLocation { get; }
    }
}
