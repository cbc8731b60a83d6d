/*
 * Request context fields sent with each tracked event, all initialized to empty.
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
