namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// This enumeration contains values that indicate the state of a Windows service.
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// Service is stopped.
        /// </summary>
        Stopped = 0,

        /// <summary>
        /// Service is starting.
        /// </summary>
        StartPending = 1,

        /// <summary>
        /// Service is stopping.
        /// </summary>
        StopPending = 2,

        /// <summary>
        /// Service is running.
        /// </summary>
        Running = 3,

        /// <summary>
        /// Service is restarting.
        /// </summary>
        ContinuePending = 4,

        /// <summary>
        /// Service is waiting to pause.
        /// </summary>
        PausePending = 5,

        /// <summary>
        /// Service is paused.
        /// </summary>
        Paused = 6,

        /// <summary>
        /// The program couldn't retrieve the current state.
        /// </summary>
        Unknown = 7
    }
}
