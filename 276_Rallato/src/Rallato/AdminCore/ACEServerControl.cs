using System;
using System.ServiceProcess;
using Rallato.AdminCore.Interface;

namespace Rallato.AdminCore
{
    /// <summary>
    /// Controls the Windows service by name; every failure is turned into a false or Unknown
    /// result instead of an exception.
    /// </summary>
    public class ACEServerControl : IACEServerControl
    {
        readonly string ACEserviceName = "PelneroACEServer";

        public ACEServerControl()
        {

        }

        public bool StartServer()
        {
            try
            {
                ServiceController myService = new ServiceController(ACEserviceName);
                TimeSpan timeOut = TimeSpan.FromMilliseconds(10000);
                // Start throws if the service is already running, so starting a running service
                // returns false.
                myService.Start();
                // Waits up to 10 seconds; a slower start times out and returns false even if the
                // service comes up later.
                myService.WaitForStatus(ServiceControllerStatus.Running, timeOut);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool StopServer()
        {
            try
            {
                ServiceController myService = new ServiceController(ACEserviceName);
                // Stopping is given 30 seconds before reporting failure.
                TimeSpan timeOut = TimeSpan.FromMilliseconds(30000);
                myService.Stop();
                myService.WaitForStatus(ServiceControllerStatus.Stopped, timeOut);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        // get the status of ACE
        public ACEServerStatus GetServerStatus()
        {
            try
            { 
                ServiceController myService = new ServiceController(ACEserviceName);
                // Every state other than Running, including pending states, is reported as
                // Stopped.
                return (myService.Status == ServiceControllerStatus.Running) ? ACEServerStatus.Running : ACEServerStatus.Stopped;
            }
            catch
            {
                // Any error reading the status, not only a missing service, is reported as
                // Unknown.
                return ACEServerStatus.Unknown;
            }
        }
    }
}
