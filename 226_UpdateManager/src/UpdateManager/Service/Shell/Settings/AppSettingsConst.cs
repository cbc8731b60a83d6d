/*
 * Holds the key names under which the service reads its app settings, such as broadcast address
 * and port, pipe names, the tracing switch and the user wait time, so callers share one spelling.
 */
namespace UpdateManager.Service.Shell.Settings
{
    static class AppSettingsConst
    {
        public const string BroadcastIp = "BroadcastIP";
        public const string ComputersFileName = "ComputersFileName";
        public const string RALLATONotifier = "RALLATONotifier";
        public const string LoggerFileName = "LoggerFileName";
        public const string PipeName = "PipeName";
        public const string PipeServerName = "PipeServerName";
        public const string BroadcastPortNo = "BroadcastPort";
        public const string ShowOldUi = "ShowOldUI";
		public const string TraceEnabled = "TraceEnabled";
        public const string AskUserWaitTime = "AskUserWaitTime";
        public const string NumberOfDaysToWaitBeforeRetryingAutoUpdates = "NumberOfDaysToWaitBeforeRetryingAutoUpdates";
    }
}
