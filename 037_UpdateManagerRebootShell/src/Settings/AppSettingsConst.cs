/*
 * Setting keys for the legacy-UI switch, log file name and trace flag.
 */
namespace UpdateManager.Reboot.Shell.Settings
{
    internal static class AppSettingsConst
    {
        public const string ShowOldUi = "ShowOldUI";
        public const string LoggerFileName = "LoggerFileName_OnReboot";
        public const string TraceEnabled = "TraceEnabled";
    }
}
