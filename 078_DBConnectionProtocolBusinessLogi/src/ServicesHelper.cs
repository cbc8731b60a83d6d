/*
 * Starts or stops a Windows service by name and waits up to 60 seconds for it to reach the target
 * state.
 */
using System;
using System.ServiceProcess;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class ServicesHelper : IServicesHelper
    {
        /// <summary>
        /// Acts only on a service that is Stopped; any other state, including a pending start,
        /// returns true at once without waiting.
        /// </summary>
        public bool StartService(string serviceName)
        {
            bool result = true;

            ServiceController serviceController = new ServiceController(serviceName);

            if (serviceController.Status == ServiceControllerStatus.Stopped)
            {
                serviceController.Start();

                try
                {
                    // A timeout makes WaitForStatus throw, which becomes false; exceptions from
                    // reading Status or calling Start are not caught and reach the caller.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }

        public bool StopService(string serviceName)
        {
            bool result = true;
            
            ServiceController serviceController = new ServiceController(serviceName);

            // Mirrors StartService: only a Running service is stopped, and a paused or
            // already-stopping one returns true at once.
            if (serviceController.Status == ServiceControllerStatus.Running)
            {
                serviceController.Stop();

                try
                {
                    // Timing out after 60 seconds returns false, but the stop request already sent
                    // is not withdrawn.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

    }
}
