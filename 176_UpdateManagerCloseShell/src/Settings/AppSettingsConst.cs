/*
 * Holds the setting keys the shell reads for its log file name, old-UI switch and tracing.
 */
namespace UpdateManager.Close.Shell.Settings
{
   internal static class AppSettingsConst
   {
      #region Constants

      public const string LoggerFileName = "LoggerFileName_OnClose";

      public const string ShowOldUi = "ShowOldUI";

      public const string TraceEnabled = "TraceEnabled";

      #endregion
   }
}
