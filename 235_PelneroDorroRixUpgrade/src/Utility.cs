/*
 * Static wrappers over RegFuncs; the common path is the one RegFuncs reports as the database path.
 */
using Rallato.Shared.Nondb;
using Brivino.Logging;

namespace Pelnero.DorroRix.Upgrade
{
    public class Utility
    {
        internal static string GetPelneroCommonPath()
        {
            return RegFuncs.GetDatabasePath();
        }

        public static string GetPelneroExePath()
        {
            return RegFuncs.GetPelneroExePath();
        }

    }
}
