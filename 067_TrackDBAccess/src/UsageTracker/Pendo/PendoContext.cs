/*
 * Context block sent with each track event; every field defaults to an empty string.
 */
namespace UsageTracker.Pendo
{
    public class PendoContext
    {
        public string ip { get; set; } = "";
        public string userAgent { get; set; } = "";
        public string url { get; set; } = "";
        public string title { get; set; } = "";
    }
}
