/*
 * Supplies the local host name as the machine id and the OS caption read from WMI.
 */
using System;
using System.Linq;
using System.Management;
using System.Net;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Utils
{
    public static class ComputerInformationHelper
    {
        public static string GetUniqueID()
        {
            return Dns.GetHostName();
        }

        public static string GetOsFriendlyName()
        {
            string result;
            try
            {
                // Takes the Caption of the first Win32_OperatingSystem instance. No instance, or
                // any exception, gives "Unknown", and the exception message is queued as an error
                // log line.
                var objValue = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem").Get().Cast<ManagementObject>()
                    .Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();

                result = objValue == null ? "Unknown" : objValue.ToString();
            }
            catch (Exception ex) {
                result = "Unknown";
                LogManager.Inst.Log("Error--" + ex.Message, false);
            }

            return result;
        }
    }
}
