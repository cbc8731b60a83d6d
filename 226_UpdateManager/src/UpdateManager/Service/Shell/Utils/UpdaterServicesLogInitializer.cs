/*
 * Registers an event-log writer with the shared log manager, with tracing controlled by the
 * TraceEnabled setting (off by default); any exception is swallowed so that startup continues.
 */
using UpdateManager.Core.Logging;
using UpdateManager.Core.Logging.Writers;
using UpdateManager.Core.Settings;

namespace UpdateManager.Service.Shell.Utils
{
    internal class UpdaterServicesLogInitializer
    {
        public void InitEventLogger()
        {
            try
            {
               LogManager.Inst.Register(new EventLogger("TallaZaLog"), AppSettingsService.Inst.GetBool("TraceEnabled", false));
            }
            catch
            {
              // ignored
            }
        }
    }
}
