/*
 * Data shape for one Pendo track event, holding the event name, account and visitor ids, a
 * timestamp, string properties and a context.
 */
using System.Collections.Generic;

namespace Pelnero.Tracing.EventTracking.Pendo.Dtos
{
    public class PendoTrackContextDto
    {
        /// <summary>
        /// The setters are internal, so only this assembly can fill the context.
        /// </summary>
        public string IpAddress { get; internal set; }
        public string Url { get; internal set; }
        public string UserAgent { get; internal set; }
        public string Title { get; internal set; }
    }

    public class PendoTrackEventDto
    {
        public PendoTrackEventDto(string eventName, string accountId, string visitorId, long timestamp, Dictionary<string,string> properties, PendoTrackContextDto pendoTrackContext)
        {
            Event = eventName;
            VisitorId = visitorId;
            AccountId = accountId;
            Timestamp = timestamp;
            // A null context or null properties are replaced with empty instances, so after
            // construction neither is null.
            Context = pendoTrackContext ?? new PendoTrackContextDto();
            Properties = properties ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Type is fixed at "track" and its private setter keeps outside code from changing it.
        /// </summary>
        public string Type { get; private set; } = "track";
        public string Event { get; private set; }
        public string VisitorId { get; private set; }
        public string AccountId { get; private set; }
        public long Timestamp { get; private set; }
        public Dictionary<string,string> Properties { get; private set; } = new Dictionary<string,string>();
        public PendoTrackContextDto Context { get; private set; }
    }
}
