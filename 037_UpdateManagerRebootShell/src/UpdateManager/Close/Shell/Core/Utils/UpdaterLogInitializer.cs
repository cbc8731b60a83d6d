/*
 * Registers a plain-text file logger whose folder is Logs under the product path read from the
 * registry. The file name and trace switch come from app settings under the keys the caller
 * passes. Tracing defaults to off when the setting is missing.
 */
using System.IO;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Logging.Writers;
using UpdateManager.Core.Utils;
using UpdateManager.Core.Settings;

namespace UpdateManager.Close.Shell.Core.Utils
{
    internal class UpdaterLogInitializer
    {
        public void InitFileLogger(string loggerFileNameConfigKey, string isTraceEnabledConfigKey)
        {
            var exePath = RegistryHelper.GetProductRegistryValue("General", "EXEPATH", "", true);
            var logsPath = Path.Combine(exePath, "Logs");
            // Falls back to RallatoUpdateCenter.log when the setting is missing.
            var loggerFileName = AppSettingsService.Inst.GetString(loggerFileNameConfigKey, "RallatoUpdateCenter.log");

            LogManager.Inst.Register(
                new PlainTextFileLogger(logsPath, loggerFileName),
                AppSettingsService.Inst.GetBool(isTraceEnabledConfigKey, false));
        }
    }
}
