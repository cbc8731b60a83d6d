/*
 * Sends one usage event; Flush waits for pending sends.
 */
namespace TrackDBAccess.Interfaces
{
    public interface ITrackerDao
    {
        void TrackEvent(string eventData, string customData);
        void Flush();
    }
}
