/*
 * Registers a plain-text file logger that writes to the Logs folder under the product's registry
 * EXEPATH. The log file name and the trace switch come from app settings, with tracing off by
 * default.
 */
using System.IO;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Logging.Writers;
using UpdateManager.Core.Settings;

namespace UpdateManager.Notification.Shell.Utils
{
  internal class NotificationLogInitializer
  {
    public void InitFileLogger()
    {
      string productRegistryValue = CoreUpdateManagerProxy.Inst.GetProductRegistryValue("General", "EXEPATH", "", true);
      LogManager.Inst.Register(new PlainTextFileLogger(Path.Combine(productRegistryValue, "Logs"), AppSettingsService.Inst.GetString("LoggerFileName", "RallatoUpdateCenter.log")), AppSettingsService.Inst.GetBool("TraceEnabled", false));
    }
  }
}
