using ZenroRen;

namespace Rallato.Common.Tracker
{
    /// <summary>
    /// The modules' one usage tracker: it hands each call on to a TrackerClient, which is connected
    /// to the Pelnero Client Service on Start. While that service can't be reached, every call
    /// answers -1 and nothing is tracked.
    /// </summary>
    public static class Tracker
    {
        private static ITracker s_tracker;

        public static string TrackDelimeter { get; } = new TrackerClient().TrackDelimeter;

        public static int Start(string module, string serial)
        {
            string error;
            ITracker tracker = new TrackerClient();
            s_tracker = tracker.Initialize(out error) ? tracker : null;
            return s_tracker == null ? -1 : s_tracker.Start(module, serial);
        }

        public static int TrackEvent(string eventdata, string customdata = null, bool force = false)
        {
            return s_tracker == null ? -1 : s_tracker.TrackEvent(eventdata, customdata, force);
        }

        public static int ForceTrack(string eventdata, string customdata)
        {
            return s_tracker == null ? -1 : s_tracker.ForceTrack(eventdata, customdata);
        }

        public static int OverrideModuleTrack(string module, string eventdata, string customdata)
        {
            return s_tracker == null ? -1 : s_tracker.OverrideModuleTrack(module, eventdata, customdata);
        }

        public static int StopTracking()
        {
            return s_tracker == null ? -1 : s_tracker.StopTracking();
        }
    }
}
