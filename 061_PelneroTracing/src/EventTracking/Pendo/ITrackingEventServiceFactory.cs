/*
 * Creates tracking event services either from a module value, which defaults to InvalidModule, or
 * from a supplied module service.
 */
using Pelnero.Tracing.EventTracking.Pelnero;
using Rallato.Common;

namespace Pelnero.Tracing.EventTracking.Pendo
{
    public interface ITrackingEventServiceFactory
    {
        ITrackingEventService CreatePendoTrackingEventService(EPelneroModule pelneroModule = EPelneroModule.InvalidModule);
        ITrackingEventService CreateTrackingEventService(IModuleService moduleService);
    }
}
