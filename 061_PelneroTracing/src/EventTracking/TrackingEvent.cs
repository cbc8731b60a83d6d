/*
 * Holds one tracking event: its id, name, time, context and string property map, all set once in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Helpers;

namespace Pelnero.Tracing.EventTracking
{
    public class TrackingEvent
    {
        public TrackingEvent(string eventId, string name, DateTime eventTime,
            TrackingEventContext trackingContext, Dictionary<string, string> properties)
        {
            EventId = eventId;
            Name = name;
            EventTime = eventTime;
            TrackingContext = trackingContext;
            // Properties are copied into a new dictionary, so later changes to the caller's map,
            // such as further AddProperty calls on the same builder, do not reach this event. The
            // copy itself can still be changed through the getter.
            Properties = new Dictionary<string, string>();

            properties.ForEach(prop => { Properties.Add(prop.Key, prop.Value); } );
        }

        public string EventId { get; }
        public string Name { get; }
        public DateTime EventTime { get; }
        public Dictionary<string, string> Properties { get; }
        public TrackingEventContext TrackingContext { get; }
    }
}
