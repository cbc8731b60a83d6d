/*
 * Reports which install state is present. It asks WMI for the service named "Digital Highway
 * Server" and takes the directory of its executable. No match gives the NO_ESYNC string. Otherwise
 * the presence of one client executable under that directory gives the pre-3X string, and its
 * absence gives the 3X string.
 */
using System.IO;
using System.Management;

namespace setup
{
    public class eSyncVersionFinder
    {
        public static string GeteSyncVersion()
        {
            string eSyncServiceLocation = DetermineIfeSyncIsInstalled();
            if (string.IsNullOrEmpty(eSyncServiceLocation))
            {
                return eSyncSetupConstants.NO_ESYNC;
            }

            bool is3X = DetermineIfeSyncInstalledIs3X(eSyncServiceLocation);

            if (is3X)
                return eSyncSetupConstants.ESYNC_3X;
            else
                return eSyncSetupConstants.ESYNC_PRE_3X;
        }

        private static bool DetermineIfeSyncInstalledIs3X(string eSyncServiceLocation)
        {
            // Only the presence of this file marks the install as pre-3.X. Any found service
            // directory that lacks the file is reported as 3.X.
            if (File.Exists((Path.Combine(eSyncServiceLocation, "eSync//Open Interface Client//BRIVINO.OpenInterface.Client.Infrastructure.Shell.exe"))))
            {
                return false;
            }
            else
            {
                return true;
            }             
        }

        private static string DetermineIfeSyncIsInstalled()
        {
            string name = "Digital Highway Server";
            string returnValue = string.Empty;

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT PathName from Win32_Service where DisplayName =\"" + name + "\""))
            {
                foreach(ManagementObject queryObj in searcher.Get())
                {
                    // Quotes are removed before taking the directory, so a quoted "C:\X\svc.exe"
                    // yields C:\X. If several services match, the last one enumerated wins.
                    returnValue = Path.GetDirectoryName((queryObj["PathName"]).ToString().Replace("\"",""));                    
                }
            }
            return returnValue;
        }
    }
}
