/*
 * Supplies the context data, such as client and user, that goes with tracking events.
 */
namespace Pelnero.Tracing.EventTracking
{
    public interface ITrackingEventContextService
    {
        TrackingEventContext GetContextData();
    }
}
