/*
 * Builds a new context on every call. The module id comes from the injected module service, the
 * serial number from a new SerialNumberService, the user id from Password.GetLoggedUserId, and the
 * version from the running executable's file version. Nothing is cached, so each call repeats the
 * INI read and the process lookup.
 */
using System.Diagnostics;
using Pelnero.Tracing.EventTracking.Pelnero.SerialNumber;
using Rallato.Shared.Legacy;

namespace Pelnero.Tracing.EventTracking.Pelnero
{
    public class PelneroTrackingEventContextService : ITrackingEventContextService
    {
        private IModuleService moduleIdService;

        public PelneroTrackingEventContextService(IModuleService moduleIdService)
        {
            this.moduleIdService = moduleIdService;
        }

        public TrackingEventContext GetContextData()
        {
            var moduleId = moduleIdService.GetModuleId();
            var serialNumberService = new SerialNumberService();
            var serialNumber = serialNumberService.GetSerialNumber();
            var userID = Password.GetLoggedUserId();

            // The serial number fills the base context's organization id position, and the client
            // id is always "Pelnero".
            return new PelneroTrackingEventContext("Pelnero", 
                GetClientVersion(), moduleId, serialNumber, userID);
        }

        private static string GetClientVersion()
        {
            string exePath = Process.GetCurrentProcess().MainModule.FileName;

            if (exePath != null)
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(exePath);

                if (versionInfo != null)
                {
                    return versionInfo.FileVersion;
                }
            }

            // Returned only when there is no executable path or no version info, so callers always
            // get some string back.
            return "Cannot Determine";
        }
    }
}
