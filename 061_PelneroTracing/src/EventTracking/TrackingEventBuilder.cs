/*
 * Fluent builder for TrackingEvent. Each setter returns the same builder so calls can be chained,
 * and Build stamps the time and fetches the context.
 */
using System;
using System.Collections.Generic;

namespace Pelnero.Tracing.EventTracking
{
    public class TrackingEventBuilder : ITrackingEventBuilder
    {
        private string eventId;
        private string name;
        private ITrackingEventContextService trackingEventContextService;
        private Dictionary<string, string> properties;

        public TrackingEventBuilder(ITrackingEventContextService trackingEventContextService)
        {
            this.trackingEventContextService = trackingEventContextService;
            // Each builder starts with a fresh random GUID as its id, which stays unless
            // SetEventId replaces it.
            eventId = Guid.NewGuid().ToString();
            properties = new Dictionary<string, string>();
        }
        
        public ITrackingEventBuilder SetEventId(string id)
        {
            eventId = id;
            return this;
        }

        public ITrackingEventBuilder SetEventName(string eventName)
        {
            name = eventName;
            return this;
        }

        public ITrackingEventBuilder AddProperty(string eventProperty, string value)
        {
            // Repeated keys overwrite, so the last value set for a property wins.
            properties[eventProperty] = value;
            return this;
        }

        /// <summary>
        /// Reads DateTime.Now and asks the context service at build time, not when the builder was
        /// made. Calling Build twice gives two events with the same id but separate times and
        /// context snapshots. The name is null if SetEventName was never called.
        /// </summary>
        public TrackingEvent Build()
        {
            return new TrackingEvent(eventId, name, DateTime.Now,
                trackingEventContextService.GetContextData(), properties);
        }
    }
}
