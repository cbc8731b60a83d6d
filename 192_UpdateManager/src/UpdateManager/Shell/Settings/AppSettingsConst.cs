/*
 * Gathers application setting key names as string constants; each value is the key text to look
 * up, not the setting's value.
 */
namespace UpdateManager.Shell.Settings
{
    internal static class AppSettingsConst
    {
        public const string BroadcastIp = "BroadcastIP";
        public const string LoggerFileName = "LoggerFileName";
        public const string PipeName = "PipeName";
        public const string PipeServerName = "PipeServerName";
        /// <summary>
        /// The constant name and its key text differ here: the key is "BroadcastPort".
        /// </summary>
        public const string BroadcastPortNo = "BroadcastPort";
        public const string ShowOldUi = "ShowOldUI";
        public const string TraceEnabled = "TraceEnabled";
        public const string IsExtendedMode = "IsExtendedMode";
    }
}
