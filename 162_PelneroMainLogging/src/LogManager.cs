/*
 * Puts the log folder and the machine name into log4net's global context properties, where log4net
 * settings can refer to them. The folder is "Logs" under the exports path returned by RegFuncs.
 */
using Rallato.Shared.Nondb;

namespace Pelnero.Main.Logging
{
    /// <summary>
    /// Log manager class.
    /// </summary>
    internal class LogManager : Brivino.Logging.ILogManager
    {
        /// <inheritdoc/>
        public void ConfigureLogging()
        {
            log4net.GlobalContext.Properties["LogLocation"] = GetLoggingLocation();
            log4net.GlobalContext.Properties["MachineName"] = System.Environment.MachineName;
        }

        private static string GetLoggingLocation()
        {
            /* Get a path for logging:
             * the "Logs" folder under the exports path.
             */

            string logPath = System.IO.Path.Combine(GetPelneroCommonPath(), "Logs") + System.IO.Path.DirectorySeparatorChar;

            return logPath;
        }

        private static string GetPelneroCommonPath()
        {
            string exportsPath = RegFuncs.GetExportsPath();

            // With no exports path, this returns empty, so the location becomes "Logs" plus a
            // separator, a path relative to the working directory.
            if (!string.IsNullOrEmpty(exportsPath))
                return exportsPath;

            return string.Empty;
        }
    }
}
