using System.Windows.Forms;

namespace Rallato.Updater.Enums
{
    /// <summary>
    /// Values are fixed because the mode can be passed as a number from outside the process.
    /// </summary>
    public enum InstallationInfoMode
    {
        UiMode = 0,
        SettingsDialog = 1,
        DoMustInstallOnly = 2,
        CheckForMustInstallOnly = 3,
        DoDownloadsOnly = 4,
        DoDownloadsAndInstalls = 5,
        UiModeFromCd = 6,
        /// <summary>
        /// Runs with no UI; a MustInstall outcome is reported through a log entry instead of a
        /// dialog.
        /// </summary>
        MustInstallFromService = 7,                                     // run Updater, but don't show the UI, report back via RALLATOServices.log entry if MustInstall (on Server, restart services automatically)
        AutoInstallFromService = 8                                      // run Updater, but don't show the UI, install if packages are available
    }

    /// <summary>
    /// When an install runs relative to starting or closing the main application.
    /// </summary>
    public enum InstallScheduling
    {
        NONE,
        INITRUN,        //Run at launching RALLATO
        POSTRUN         //Run after closing RALLATO
    }

    /// <summary>
    /// Result of an install step; each failure value names the step that failed.
    /// </summary>
    public enum InstallStatus
    {
        NONE,
        SUCCESS,
        INSTALL_FAILED,
        FILE_DROP_FAIL,
        PROGRAM_LAUNCH_FAIL,
        REGISTRY_WRITE_FAIL,
        REMOVE_FILE_FAIL,
        REMOVE_REG_FAIL,
        INSTALL_SKIPPED
    }
}
