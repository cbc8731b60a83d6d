/*
 * Checks whether one fixed Windows service is installed and finds the root of the drive that holds
 * its executable. Presence is tested first through the service's registry key and, if that check
 * fails, through the Service Control Manager list. The drive comes either from the registry image
 * path or from WMI. Every lookup swallows exceptions and returns false or an empty string instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;

using Microsoft.Win32;

using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    public class ServicesHelper : IServicesHelper
    {
        private const string PELNERO_SERVICE_NAME = "PelneroAceServer";
        private readonly IRegistryHelper RegistryHelper;
        private readonly IProductSpecificSettings ProductSettings;

        public ServicesHelper(IIocContainer container)
        {
            RegistryHelper = container.ResolveRegistryHelper();
            ProductSettings = container.ResolveProductSpecificSettings();
        }

        /// <summary>
        /// Reads the service's PathName through WMI, strips the quotes and keeps only the drive
        /// root. Example: "C:\Prog\svc.exe" -k becomes C:\Prog\svc.exe -k, which gives C:\. A
        /// missing service or any other error returns an empty string.
        /// </summary>
        public string GetPelneroServiceDriveFromWMI()
        {
            string drive;

            try
            {
                using (ManagementObject win32Service = new ManagementObject("Win32_Service.Name='" + GetServiceName() + "'"))
                {
                    win32Service.Get();
                    drive = new DriveInfo(win32Service["PathName"].ToString().Replace("\"", "")).RootDirectory.ToString();
                }
            }
            catch
            {
                drive = string.Empty;
            }
            return drive;
        }

        private string GetServiceName()
        {
            return PELNERO_SERVICE_NAME;
        }

        /// <summary>
        /// Reads the imagePath value under the service's key, with the name upper-cased. An empty
        /// value or any exception counts as not installed.
        /// </summary>
        private bool CheckForServiceUsingReg(string serviceName)
        {
            try
            {
                return !string.IsNullOrEmpty(RegistryHelper.GetRegistryObject(Registry.LocalMachine, "SYSTEM\\CurrentControlSet\\Services\\" + serviceName.ToUpperInvariant(), "imagePath").ToString());
            }
            catch
            {
                return false;
            }
        }

        private bool CheckForServiceUsingServiceController(string serviceName)
        {
            try
            {
                // Compares names case-insensitively by upper-casing both sides.
                return ServiceController.GetServices().Any(s => s.ServiceName.ToUpperInvariant() == serviceName.ToUpperInvariant());
            }
            catch
            {
                return false;
            }
        }

        public bool PelneroServiceExists()
        {
            return ServiceExists(GetServiceName());
        }

        public bool ServiceExists(string serviceName)
        {
            // The service list is queried only when the registry check returns false.
            return CheckForServiceUsingReg(serviceName) || CheckForServiceUsingServiceController(serviceName);
        }

        /// <summary>
        /// Uses the same drive extraction as the WMI variant but reads the registry imagePath, with
        /// the service name not upper-cased. Any failure returns an empty string.
        /// </summary>
        public string GetPelneroServiceDriveFromReg()
        {
            try
            {
                return new DriveInfo(RegistryHelper.GetRegistryObject(Registry.LocalMachine, "SYSTEM\\CurrentControlSet\\Services\\" + GetServiceName(), "imagePath").ToString().Replace("\"", "")).RootDirectory.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
