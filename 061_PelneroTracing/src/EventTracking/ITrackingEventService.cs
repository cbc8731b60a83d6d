/*
 * Publishes tracking events either synchronously or asynchronously, and hands out builders for
 * composing those events.
 */
using System.Threading.Tasks;

namespace Pelnero.Tracing.EventTracking
{
    public interface ITrackingEventService
    {
        Task PublishAsync(TrackingEvent trackingEvent);
        void Publish(TrackingEvent trackingEvent);
        ITrackingEventBuilder GetEventBuilder();
    }
}
