using System;
using System.Configuration.Install;
using System.ServiceProcess;

namespace UpdateManager.Service.Shell
{
    public static class AutoUpdates
    {
        /// <summary>
        /// Returns an empty string when automatic installation may proceed, otherwise the reason to
        /// log.
        /// </summary>
        public static string CheckForCurrentInstallStatus(string installStatus, string installStatusFailedDtStr, int daysToWait)
        {
            string strToLog = "";
            //Check if an instance of the Update Manager is currently running. 
            if (String.Compare(installStatus, "InProgress", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                strToLog = "Check for AutoInstall Updates: Another instance of Update Manager is running.";
            }
            else if (String.Compare(installStatus, "Failed", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                //Check if the previous install failed & the InstallStatusFailedDt is lessthan daysToWait days ago
                //If (YES) then return a message to log, else return an empty string
                DateTime currentDt = DateTime.Now;
                // The date is read as it is written (MM/dd/yyyy, whatever the locale); DateTime.Parse
                // throws on a null or unparsable string, so a Failed status needs a valid failure date.
                DateTime InstallStatusFailedDt = DateTime.Parse(installStatusFailedDtStr, System.Globalization.CultureInfo.InvariantCulture);

                // A failure date in the future blocks auto install instead of yielding a negative
                // day count.
                if (InstallStatusFailedDt > currentDt)
                {
                    strToLog = "Check for AutoInstall Updates: An error occurred in previous launches of Update Manager!. User must run Update manager manually!" + String.Format("Error: InstallStatusFailedDt [{0}] is greater than CurrentDt [{1}]", InstallStatusFailedDt, currentDt);
                }
                else
                {
                    // Days counts only whole elapsed days, e.g. 2 days 23 hours gives 2, so with
                    // daysToWait 3 the wait still applies.
                    int daysSinceLastError = (currentDt - InstallStatusFailedDt).Days;
                    if (daysSinceLastError < daysToWait)
                    {
                        strToLog = "Check for AutoInstall Updates: An error occurred in previous launches of Update Manager!. User must run Update manager manually!" + String.Format("Error: There was a recent error {0} days ago that set InstallStatus to Failed.", daysSinceLastError);
                    }
                }
            }

            return strToLog;
        }
    }
}
