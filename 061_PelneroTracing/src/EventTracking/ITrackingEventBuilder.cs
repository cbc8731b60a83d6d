/*
 * Fluent builder contract where each setter returns the builder so calls can chain, and Build
 * turns the collected values into a TrackingEvent.
 */
using Pelnero.Tracing.EventTracking.Pendo.Enums;

namespace Pelnero.Tracing.EventTracking
{
    public interface ITrackingEventBuilder
    {
        ITrackingEventBuilder SetEventId(string id);
        ITrackingEventBuilder SetEventName(string eventEnum);
        ITrackingEventBuilder AddProperty(string eventProperty, string value);

        TrackingEvent Build();
    }
}
