/*
 * Applies the same start/stop pattern to a second Windows service, looked up by its service name.
 * The current status is checked first, a command is issued only when needed, and the call blocks
 * until the target state is reached. Every failure, including an unknown service or a wait that
 * runs out of time, is caught and reported as false.
 */
using System;
using System.ServiceProcess;

namespace Rallato.Snapshot.Server
{
    public class DigitalHighwayServerControl
    {
        private const string DIGITAL_HIGHWAY_SERVER = "Digital Highway Server";
            
        private DigitalHighwayServerControl() { }

        public static bool StartServer()
        {
            try
            {
                ServiceController oServiceController = new ServiceController(DIGITAL_HIGHWAY_SERVER);

                if (oServiceController.Status == ServiceControllerStatus.Running)
                    return true; // The service is already running.

                TimeSpan timeout = TimeSpan.FromMilliseconds(5000); // 5 seconds
                oServiceController.Start();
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
                ServiceController oServiceController = new ServiceController(DIGITAL_HIGHWAY_SERVER);
                
                if (oServiceController.Status == ServiceControllerStatus.Stopped)
                    return true; // The service is already stopped.
                
                // Stopping may block the caller for up to five minutes, against 5 seconds for
                // starting. Running out of time raises an exception that ends as false.
                TimeSpan timeout = TimeSpan.FromMilliseconds(300000); //300 seconds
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
