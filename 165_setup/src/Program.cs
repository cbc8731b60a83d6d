/*
 * Strips the "Product=" and "Version=" text from the first two arguments and runs the upgrade only
 * when the version finder returns the 3.X status string. The upgrade's boolean result is stored
 * but not acted on.
 */
using System;

namespace setup
{
    class Program
    {
        static void Main(string[] args)
        {
            string product = args[0].Replace("Product=",string.Empty);
            string productVersion = args[1].Replace("Version=", string.Empty);
            string eSyncinstalledVersion = eSyncVersionFinder.GeteSyncVersion();
            if (eSyncinstalledVersion == eSyncSetupConstants.ESYNC_3X)
            {
                eSyncUpgrader upgrader = new eSyncUpgrader(product, productVersion);
                bool success = upgrader.UpgradeeSyncInstall();
            }
        }
    }
}
