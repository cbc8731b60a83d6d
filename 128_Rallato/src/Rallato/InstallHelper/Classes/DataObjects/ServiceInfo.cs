using System.ServiceProcess;

namespace Rallato.InstallHelper.Classes.DataObjects
{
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
