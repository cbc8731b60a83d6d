/*
 * Payload for one track event. Type defaults to track and Timestamp to UTC Unix milliseconds at
 * creation. Properties start with the local Time as HH:mm:ss, which uses 18 of the 500-character
 * property budget.
 */
using System;
using System.Collections.Generic;

namespace UsageTracker.Pendo
{
    public class PendoTrackEvent
    {
        public string Type { get; set; } = "track";
        public string Event { get; set; }
        public string VisitorId { get; set; }
        public string AccountId { get; set; }
        public long Timestamp { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string> { { "Time", DateTime.Now.ToString("HH:mm:ss") } };
        public PendoContext Context { get; set; } = new PendoContext();
    }
}
