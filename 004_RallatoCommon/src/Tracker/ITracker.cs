namespace Rallato.Common.Tracker
{
    /// <summary>
    /// Work based on the analytics tracker, it will track the all module's activity
    /// </summary>
    public interface ITracker
    {
        /// <summary>
        /// Initial the tracker 
        /// </summary>
        bool Initialize(out string errorMessage);
        /// <summary>
        /// Call this function when the application start
        /// </summary>
        int Start(string module, string serial);
        /// <summary>
        /// Call this to track an activity, such as printing report
        /// </summary>
        /// <param name="eventdata">Event name, now use the full path of the process</param>
        /// <param name="customdata">Custom data, such as screen name</param>
        /// <param name="force">whether should send tracking message immediately, false is async</param>
        int TrackEvent(string eventdata, string customdata, bool force);
        /// <summary>
        /// track and send the activity event synchronous right now
        /// </summary>
        int ForceTrack(string eventdata, string customdata);
        /// <summary>
        /// Call this when the application stop
        /// </summary>
        int StopTracking();
        /// <summary>
        /// Call this to to change the update module started before, 
        /// this api is called when a other module is opened during the current module status
        /// </summary>
        /// <param name="module">name of the module</param>
        /// <param name="eventdata">event, typically is the same as start event, the full path of the module</param>
        /// <param name="customdata">custom data, the machine name</param>
        int OverrideModuleTrack(string module, string eventdata, string customdata);
        /// <summary>
        /// set the module synchronously
        /// </summary>
        int OverrideModuleTrackSynchronous(string module, string eventdata, string customdata);
        /// <summary>
        /// Get the track delimiter
        /// </summary>
        string TrackDelimeter { get; }
    }
}
