/*
 * Holds a license key constant and finds the folder of the Windows service whose display name is
 * "Digital Highway Server" by asking WMI for its executable path.
 */
using System;
using System.IO;
using System.Management;
using Microsoft.Win32;

namespace BRIVINO.Common
{
    public class DigitalHighwayConstants
    {
        public static readonly string DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY = "00000000-0000-0000-0000-000000000000";

        public static string DigitalHighwayServiceInstallPath
        {
            get
            {
                string installPath = string.Empty;
                using (ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT PathName from Win32_Service where DisplayName =\"Digital Highway Server\""))
                {
                    foreach (ManagementObject process in query.Get())
                    {
                        // Quotes are removed before taking the folder, so "C:\Svc\server.exe" in
                        // quotes gives C:\Svc. With several matches the last wins; with none the
                        // result stays empty.
                        installPath = Path.GetDirectoryName(process["PathName"].ToString().Replace("\"", ""));
                    }
                }

                return installPath;
            }
        }
    }
}
