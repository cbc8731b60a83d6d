using System;
using System.Collections.Generic;

namespace UsageTracker.Pendo
{
    public class PendoTrackEvent
    {
        public string Type { get; set; } = "track";
        public long Timestamp { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public string Event { get; set; }
        public string VisitorId { get; set; }
        public string AccountId { get; set; }
        public PendoContext Context { get; set; } = new PendoContext();

        /// <summary>
        /// The Properties dictionary, which holds metadata about the event. You can send any metadata you like, subject to the character limits on keys and values, and the limit of 500 characters 
        /// for the total size of the object as serialized to JSON.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>
        {
            {"Time", DateTime.Now.ToString("HH:mm:ss")}
        };
    }
}
