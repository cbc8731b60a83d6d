using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    internal class ServicesHelper
    {
        private readonly ServiceController[] AllLocalServiceControllers;
        // Stop any Pelnero services running on this machine.
        private readonly List<string> PelneroServices = new List<string> { "RallatoUpdaterSrv", "RallatoClientSrvc", "RallatoCommSrv", "Service Management Tool", "Practice Data Sync", "Digital Highway Server" };
        // Restart any Pelnero services running on this machine before exit.
        private readonly List<ServiceController> PelneroServicesStopped = new List<ServiceController>();

        private bool servicesAlreadyRestarted = false;

        public ServicesHelper()
        {
            // This is a snapshot taken at construction, so services installed afterwards are not
            // found by ServiceExists.
            AllLocalServiceControllers = ServiceController.GetServices();
        }

        private bool ServiceExists(string serviceName)
        {
            return AllLocalServiceControllers.Any(s => s.ServiceName.ToUpperInvariant() == serviceName.ToUpperInvariant());
        }

        private bool ServiceIsRunning(ServiceController svcController)
        {
            return (svcController.Status.Equals(ServiceControllerStatus.Running) || svcController.Status.Equals(ServiceControllerStatus.StartPending));
        }

        /// <summary>
        ///     Method that stops all Pelnero services currently running
        ///     and stores the services that were stopped so they can be
        ///     restarted later.
        /// </summary>
        internal void StopPelneroServicesIfRunning()
        {
            foreach (string serviceName in PelneroServices)
            {
                ServiceController tempSvcCont = StopServiceIfRunning(serviceName);
                // Inserting at the front keeps the stopped list in reverse order, so dependent
                // services restart after the ones they were stopped after.
                if (tempSvcCont != null)
                {
                    // Reverse the process order when we restart the services
                    PelneroServicesStopped.Insert(0, tempSvcCont);
                }
            }
            // A fresh stop pass allows a new restart pass.
            servicesAlreadyRestarted = false;
        }

        /// <summary>
        ///     Method that stops the given service if its running.
        /// </summary>
        /// <param name="serviceName">Name of the service</param>
        /// <returns>The reference to the service that was stopped</returns>
        internal ServiceController StopServiceIfRunning(string serviceName)
        {
            ServiceController result;

            // Check if the service is running before we stop it
            try
            {
                result = new ServiceController(serviceName);

                if (ServiceExists(serviceName) && ServiceIsRunning(result))
                {
                    // A service still in StartPending is allowed up to 30 seconds to reach
                    // Running, because Stop can fail while a service is starting.
                    result.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

                    result.Stop();

                    // A timeout here throws, the service is logged as not stopped, and it is left
                    // out of the restart list.
                    result.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
                else
                {
                    result = null;
                }
            }
            catch (Exception e)
            {
                result = null;
                LogExt.LogMessage(this, "Unable to stop service: " + serviceName + "\r\n Reason: " + e.Message);
                MessageService.Instance.ShowDebugMessage(e);
            }

            return result;
        }

        /// <summary>
        ///     Method that goes through each service that was stopped
        ///     and restarts it if it isn't running.
        /// </summary>
        internal void RestartServicesAsNecessary()
        {
            // This guard makes the call idempotent, so repeat calls after one pass do nothing
            // until services are stopped again.
            if (servicesAlreadyRestarted)
                return;

            foreach (ServiceController theSvcController in PelneroServicesStopped)
            {
                RestartServiceAsNecessary(theSvcController);
            }

            servicesAlreadyRestarted = true;
        }

        /// <summary>
        ///     Method that restarts the service that was stopped for any reason.
        /// </summary>
        /// <param name="svcController"></param>
        internal void RestartServiceAsNecessary(ServiceController svcController)
        {
            try
            {
                if (svcController.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    svcController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }

                svcController.Start();

                // Only 3 seconds are allowed to reach Running. A slower start throws, and the
                // exception is swallowed.
                svcController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(3));
            }
            catch { /*if all else fails - don't complain*/ }
        }
    }
}
