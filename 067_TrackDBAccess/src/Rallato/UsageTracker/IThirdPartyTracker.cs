/*
 * Contract for starting and stopping an outside usage tracker, opening sessions and sending events
 * to it.
 */
namespace Rallato.UsageTracker
{
    public interface IThirdPartyTracker
    {
        void Start();
        void Stop();
        void StartSession(string serial, string sessionId);
        void StopSession(string sessionId);
        void TrackEvent(string eventCategory, string eventName, string eventValue, string sessionId = "");
    }
}
