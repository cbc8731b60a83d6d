/*
 * Assembles a PendoTrackingEventService with a new converter, HTTP client service and context
 * service on each call. The two methods differ only in how the module service for the context is
 * obtained.
 */
using Pelnero.Tracing.EventTracking.Pelnero;
using Pelnero.Tracing.EventTracking.Interfaces;
using Pelnero.Tracing.HttpClient;
using Rallato.Common;

namespace Pelnero.Tracing.EventTracking.Pendo
{
    public class TrackingEventServiceFactory : ITrackingEventServiceFactory
    {
        /// <summary>
        /// Wraps the given module value, LEGACY when omitted, in a new ModuleService.
        /// </summary>
        public ITrackingEventService CreatePendoTrackingEventService(EPelneroModule pelneroModule = EPelneroModule.LEGACY)
        {
            return new PendoTrackingEventService(new PendoEventConverter(), new HttpClientService(),
                new PelneroTrackingEventContextService(new ModuleService(pelneroModule)));
        }
        public ITrackingEventService CreateTrackingEventService(IModuleService moduleService)
        {
            return new PendoTrackingEventService(new PendoEventConverter(), new HttpClientService(), new PelneroTrackingEventContextService(moduleService));
        }
    }
}
