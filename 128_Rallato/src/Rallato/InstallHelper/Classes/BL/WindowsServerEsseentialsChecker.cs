/*
 * Decides whether installation may go ahead on a machine that has Windows Server Essentials
 * services. CheckIfCanInstall asks WmiInfoProvider about six service names one at a time and sorts
 * the ones it finds into installed and active lists. It then shows an error or a warning dialog
 * listing their display names. Finally it records HardStop, SoftStop or Continue as text under the
 * install registry value InstallHelperStringResult. The method returns nothing; the registry value
 * is its only result.
 */
using Rallato.InstallHelper.Classes.DataObjects;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.BL
{
    public class WindowsServerEsseentialsChecker
    {
        private const string WINDOWS_SERVER_ESSENTIALS_EMAIL_SERVICE_NAME          = "WseEmailSvc";
        private const string WINDOWS_SERVER_ESSENTIALS_HEALTH_SERVICE_NAME         = "WseHealthSvc";
        private const string WINDOWS_SERVER_ESSENTIALS_MANAGEMENT_SERVICE_NAME     = "WseMgmtSvc";
        private const string WINDOWS_SERVER_ESSENTIALS_MEDIA_STREAMING_SERVICE_NAME = "WseMediaSvc";
        private const string WINDOWS_SERVER_ESSENTIALS_NOTIFICATION_SERVICE_NAME   = "WseNtfSvc";
        private const string WINDOWS_SERVER_ESSENTIALS_PROVIDER_REGISTRY_SERVICE_NAME = "ServiceProviderRegistry";

        private readonly MessageService messageService;

        public WindowsServerEsseentialsChecker()
        {
            this.messageService = new MessageService(StaticFuncs.IsSilentMode);
        }

        public void CheckIfCanInstall()
        {
            SystemRequirementsCheckResult retval;
            List<string> servicesInstalled  = new List<string>();
            List<string> servicesRunning  = new List<string>();
            bool isServicesInstalled = false;
            bool isServicesRunning = false;

            // Service names as Win32_Service's Name property matches them; their order only sets
            // the order of lines in the dialogs.
            List<string> services = new List<string>
            {
                WINDOWS_SERVER_ESSENTIALS_EMAIL_SERVICE_NAME,
                WINDOWS_SERVER_ESSENTIALS_HEALTH_SERVICE_NAME,
                WINDOWS_SERVER_ESSENTIALS_MANAGEMENT_SERVICE_NAME,
                WINDOWS_SERVER_ESSENTIALS_MEDIA_STREAMING_SERVICE_NAME,
                WINDOWS_SERVER_ESSENTIALS_NOTIFICATION_SERVICE_NAME,
                WINDOWS_SERVER_ESSENTIALS_PROVIDER_REGISTRY_SERVICE_NAME
            };

            WmiInfoProvider wmiInfoProvider = new WmiInfoProvider();
            foreach (string serviceName in services)
            {
                // GetServiceInfo swallows WMI errors and reports IsExist false, so a failed query
                // counts as not installed.
                ServiceInfo service = wmiInfoProvider.GetServiceInfo(serviceName);
                if (service.IsExist)
                {
                    servicesInstalled.Add(service.ServiceDisplayName);
                    isServicesInstalled = true;

                    // A service counts as active when it is running now or set to start
                    // automatically, so a stopped auto-start service still causes the hard stop.
                    if ((service.ServiceState == ServiceState.Running) || (service.ServiceStartMode == ServiceStartMode.Auto))
                    {
                        servicesRunning.Add(service.ServiceDisplayName);
                        isServicesRunning = true;
                    }
                }
            }

            // services installed and running (or set to auto run) disable install
            if (isServicesRunning)
            {
                retval = SystemRequirementsCheckResult.HardStop;

                // Puts each display name on its own indented line under the dialog's first
                // sentence.
                string activeResults = string.Join("\n    ", servicesRunning);

                string activeFailMessage = string.Format("The following Server Essentials services are currently running on this computer:\n    {0}" +
                                                        "\n\nThis indicates the Server Essentials services are installed and configured on this computer.\n\nServer Essentials services are currently not supported due to port conflicts that can cause database backups to fail.\n\nAfter the Server Essentials services have been disabled, the Pelnero installation process can be continued on this computer." +
                                                        "\n\nThe installation will now exit.", activeResults);

                this.messageService.ShowError(activeFailMessage, "Pelnero Dental Systems");
            }
            // successfully found install, but not active
            else if (isServicesInstalled)
            {
                retval = SystemRequirementsCheckResult.SoftStop;

                string inactiveResults = string.Join("\n    ", servicesInstalled);

                string inactiveFailMessage = string.Format("The following Server Essentials services are currently installed, but are not running on this computer:\n    {0}" +
                                                            "\n\nThis indicates the Server Essentials services are not currently configured on this computer.\n\nServer Essentials services are currently not supported due to port conflicts that can cause database backups to fail.\n\nPlease note that enabling/configuring these services in the future on this computer may cause Pelnero database backups to fail." +
                                                            "\n\nThe install will now proceed.", inactiveResults);

                this.messageService.ShowWarning(inactiveFailMessage, "Pelnero Dental Systems");
            }
            else
            {
                // No service found, so no dialog is shown.
                retval = SystemRequirementsCheckResult.Continue;
            }

            // Written as the enum's name, such as HardStop, whichever branch ran.
            StaticFuncs.SetHklmInstallRegistryObject("InstallHelperStringResult", retval.ToString());
        }
    }
}
