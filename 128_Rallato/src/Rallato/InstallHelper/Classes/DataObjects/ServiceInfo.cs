using System.ServiceProcess;

namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store Services properties
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// Unknown uses -1 so it cannot clash with any retrieved value; the other numbers are fixed
        /// and must not be renumbered.
        /// </summary>
        Unknown = -1, // The state cannot be (has not been) retrieved.
        Running = 4, // The service is running.
        Stopped = 1, // The service is not running.
        Paused = 7
    }

    /// <summary>
    /// This enum shares its name with System.ServiceProcess.ServiceStartMode, which the using
    /// directive also brings in, so references from other namespaces may need to be qualified.
    /// </summary>
    public enum ServiceStartMode
    {
        /// <summary>
        /// Unknown is -1 so it stays apart from Boot, which is 0.
        /// </summary>
        Unknown = -1, // The start mode cannot be (has not been) retrieved.
        Boot = 0, // Device driver that is loaded by the boot loader.
        System = 1, // Device driver that is started during kernel initialization.
        Automatic = 2, // Service that automatically starts.
        Manual = 3, // Service that must be started manually.
        Disabled = 4 // Service that is disabled.
    }

    /// <summary>
    /// Plain holder for a Windows service lookup; when IsExist is false, the state and start mode
    /// hold no real values.
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// Windows Service Name
        /// </summary>
        /// <returns>Service Name</returns>
        public string ServiceName { get; set; }

        /// <summary>
        /// Windows Service Display Name
        /// </summary>
        /// <returns>Service Display Name</returns>
        public string ServiceDisplayName { get; set; }

        /// <summary>
        /// Windows Service Exists
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsExist { get; set; }

        /// <summary>
        /// Windows Service State
        /// </summary>
        /// <returns>see ServicesState</returns>
        public ServiceState ServiceState { get; set; }

        /// <summary>
        /// Windows Service Start Mode
        /// </summary>
        /// <returns>see ServiceStartMode</returns>
        public ServiceStartMode ServiceStartMode { get; set; }
    }
}
