/*
 * Starts or stops one fixed Windows service and reports the outcome as a bool rather than as an
 * exception. Each method returns true at once if the service is already in the wanted state.
 * Otherwise it sends the command and blocks until that state is reached.
 */
using System;
using System.ServiceProcess;

namespace Rallato.Snapshot.Server
{
    public class ACEserverControl
    {
        private const string ACEserviceName = "PelneroACEServer";

        private ACEserverControl() { }

        public static bool StartServer()
        {
            try
            {
                ServiceController oServiceController = new ServiceController(ACEserviceName);

                if (oServiceController.Status == ServiceControllerStatus.Running)
                    return true; // ACE is already running.

                TimeSpan timeout = TimeSpan.FromMilliseconds(5000); // 5 seconds
                oServiceController.Start();
                // Start waits at most 5 seconds and stop at most 30. If the state is not reached
                // in time, WaitForStatus throws and the catch returns false, even though the
                // command was already sent.
                oServiceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool StopServer()
        {
            try
            {
                ServiceController oServiceController = new ServiceController(ACEserviceName);
                
                if (oServiceController.Status == ServiceControllerStatus.Stopped)
                    return true; // ACE is already stopped.
                
                TimeSpan timeout = TimeSpan.FromMilliseconds(30000); //30 seconds
                oServiceController.Stop();
                oServiceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
