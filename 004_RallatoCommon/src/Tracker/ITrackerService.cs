using System.ServiceModel;


namespace Rallato.Common.Tracker
{
    /// <summary>
    /// enum the error codes that this service will return to the clients.
    /// </summary>
    public enum TrackerErrorCodes
    {
        /// <summary>
        /// Success is 0; no other codes are defined.
        /// </summary>
        Success = 0
    }

    /// <summary>
    /// interface for the tracker service
    /// </summary>
    [ServiceContract]
    public interface ITrackerService
    {
        /// <summary>
        /// this service method will register tracking for the module described by the serial number.
        /// updates the global tracker value for this module.  puts the tracker into a "started" status.
        /// </summary>
        [OperationContract]
        void Start(string serial, string userId, int pid);

        /// <summary>
        /// tracks the event, if the tracker status is started.
        /// </summary>
        [OperationContract]
        void TrackEvent(string serial, string eventCategory, string eventName, string eventValue, string userId, int pid);

        /// <summary>
        /// stops tracking for this module.
        /// </summary>
        [OperationContract]
        void Stop(string userId, string serial);

        /// <summary>
        /// check if the service is running.
        /// </summary>
        [OperationContract]
        bool IsAlive();
    }
}
