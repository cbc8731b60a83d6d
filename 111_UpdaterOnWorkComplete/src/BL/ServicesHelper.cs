/*
 * Stops a fixed set of Windows services before files are replaced and later starts again the ones
 * it stopped. Existence is checked against a snapshot of local services taken in the constructor,
 * stopped controllers are kept in a list, and a flag makes the restart run once per stop. Failures
 * for a single service are swallowed so the others are still handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace Updater_OnWorkComplete.BL
{
    internal class ServicesHelper
    {
        /// <summary>
        /// Snapshot taken once at construction; services installed later are not seen by
        /// ServiceExists.
        /// </summary>
        private readonly ServiceController[] AllLocalServiceControllers = null;

        private readonly List<string> PelneroServices = new List<string>()
        {
             "RallatoUpdaterSrv","RallatoClientSrvc", "RallatoCommSrv", "Service Management Tool", "Practice Data Sync", "Digital Highway Server"
        };

        private readonly List<ServiceController> PelneroServicesStopped = new List<ServiceController>();

        private bool servicesAlreadyRestarted = false;

        public ServicesHelper()
        {
            AllLocalServiceControllers = ServiceController.GetServices();
        }

        private bool ServiceExists(string serviceName)
        {
            // Compares names without regard to letter case.
            return AllLocalServiceControllers.Any(s => s.ServiceName.ToUpperInvariant() == serviceName.ToUpperInvariant());
        }

        private bool ServiceIsRunning(ServiceController svcController)
        {
            return (svcController.Status.Equals(ServiceControllerStatus.Running)
                || svcController.Status.Equals(ServiceControllerStatus.StartPending));
        }

        internal void StopPelneroServicesIfRunning()
        {
            foreach (var service in PelneroServices)
            {
                try
                {
                    ServiceController svcController = new ServiceController(service);

                    if (this.ServiceExists(service) && this.ServiceIsRunning(svcController))
                    {
                        // A service still StartPending gets up to 30 seconds to reach Running
                        // before Stop is sent; a timeout throws and that service is skipped.
                        svcController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        svcController.Stop();
                        svcController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                        // Inserted at the front, so restarts happen in the reverse order of
                        // stopping.
                        PelneroServicesStopped.Insert(0, svcController);
                    }
                }
                catch
                {
                }
            }
            // Reset so that a later RestartServicesAsNecessary call runs again.
            servicesAlreadyRestarted = false;
        }

        internal void RestartServicesAsNecessary()
        {
            if (servicesAlreadyRestarted)
            {
                return;
            }
            foreach (var dxService in PelneroServicesStopped)
            {
                try
                {
                    if (dxService.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        dxService.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                    dxService.Start();
                    // Waits only 3 seconds; a timeout exception is swallowed and the next service
                    // is started.
                    dxService.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(3));
                }
                catch
                {
                }
            }
            servicesAlreadyRestarted = true;
        }
    }
}
