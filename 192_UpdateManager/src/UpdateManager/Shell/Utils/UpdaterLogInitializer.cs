/*
 * Registers a plain text file logger in the Logs folder under the product's registered executable
 * path. The TraceEnabled setting switches tracing on or off. Any failure is shown in a message
 * box, and the logger stays unregistered.
 */
using System.IO;
using System.Windows;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Logging.Writers;
using UpdateManager.Core.Settings;
using Rallato.Updater.Core.Proxy;

namespace UpdateManager.Shell.Utils
{
    class UpdaterLogInitializer
    {
        public void InitFileLogger()
        {
            try
            {
                // If this value is empty, Path.Combine yields the relative path "Logs", which
                // resolves against the current directory.
                var exepath = CoreUpdateManagerProxy.Inst.GetProductRegistryValue("General", "EXEPATH", "", true);
                LogManager.Inst.Register(new PlainTextFileLogger(Path.Combine(exepath, "Logs"), AppSettingsService.Inst.GetString("LoggerFileName", "RallatoUpdateCenter.log")),
                    AppSettingsService.Inst.GetBool("TraceEnabled", false));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to Initialize the Logging");
            }
        }
    }
}
