/*
 * Downloads a Version.txt file from a base URL, parses it as INI data and compares the running
 * assembly's version with the Minimum or Current entry in its Version section. The async minimum
 * check and the synchronous current check each use a matching download helper and a comparison
 * helper. Helpers catch and log their own errors, returning null or false. The minimum check
 * therefore treats unavailable data as no update needed, while the current check throws instead.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using BitFactory.Logging;
using IniParser;
using IniParser.Model;
using IniParser.Parser;

namespace Automator
{
    /// <summary>
    /// Uses a remote version file to check whether an update is needed.
    /// </summary>
    public class AutoUpdate
    {
        #region [ PROPERTIES ]

        private CompositeLogger Logger { get; }
        private string CoreVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        #endregion

        /// <summary>
        /// Create a new instance of 'AutoUpdate'
        /// </summary>
        /// <param name="logger">Logger used for status and error messages.</param>
        public AutoUpdate(CompositeLogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Perform auto-upate check against the minimum version specified in the version file.
        /// </summary>
        /// <param name="baseUrl">Url to version file.</param>
        /// <returns>Observer boolean response indicating whether or not we must update.</returns>
        public async Task<bool> PerformMinimumAutoUpdateCheck(string baseUrl)
        {
            var iniData = await GetVersionDataAsync(baseUrl);

            // A failed download or parse was already logged by the helper, so missing data means
            // no update rather than an error.
            if (iniData == null)
            {
                return false;
            }

            // A comparison that throws is logged and returns false, so unreadable version data
            // never forces an update here.
            if (!IsOlderThanMinimum(iniData, CoreVersion))
            {
                Logger.LogInfo("Assembly is not older than minimum version.");
                return false;
            }

            Logger.LogInfo("Assembly is older than minimum version. Beginning update process.");
            return true;
        }

        /// <summary>
        /// Perform auto-upate check against the current version specified in the version file.
        /// </summary>
        /// <param name="baseUrl">Url to version file.</param>
        /// <returns>Observer boolean response indicating whether or not we must update.</returns>
        public bool PerformCurrentAutoUpdateCheck(string baseUrl)
        {
            var iniData = GetVersionData(baseUrl);
            if (iniData == null)
            {
                // Unlike the minimum check, missing data reaches the caller as an exception, so
                // callers must handle it.
                throw new Exception("Could not retrieve version data.");
            }

            if (!IsOlderThanCurrent(iniData, CoreVersion))
            {
                Logger.LogInfo("Assembly is not older than current version.");
                return false;
            }

            Logger.LogInfo("Assembly is older than current version. Beginning update process.");
            return true;
        }

        private IniData GetVersionData(string baseUrl)
        {
            IniData iniData = null;

            using (WebClient wb = new WebClient())
            {
                try
                {
                    var content = wb.DownloadString(baseUrl + "/Version.txt");
                    var parser = new IniDataParser();
                    // Any network or INI parse exception skips the assignment and is caught below,
                    // leaving iniData null.
                    iniData = parser.Parse(content);
                }
                catch (Exception exc)
                {
                    Logger.LogError("Unable to download and parse version information from url:" + baseUrl);
                    Logger.LogError(exc);
                }
            }

            return iniData;
        }

        private async Task<IniData> GetVersionDataAsync(string baseUrl)
        {
            IniData iniData = null;

            using (WebClient wb = new WebClient())
            {
                try
                {
                    // Same steps as the synchronous helper, but the download is awaited instead of
                    // blocking the calling thread.
                    var content = await wb.DownloadStringTaskAsync(baseUrl + "/Version.txt");
                    var parser = new IniDataParser();
                    iniData = parser.Parse(content);
                }
                catch (Exception exc)
                {
                    Logger.LogError("Unable to download and parse version information from url:" + baseUrl);
                    Logger.LogError(exc);
                }
            }

            return iniData;
        }

        private bool IsOlderThanMinimum(IniData iniData, string appVersionString)
        {
            bool result = false;

            try
            {
                System.Version appVersion = new Version(appVersionString);
                // Reads key Minimum in section Version; a missing section or key, or text that is
                // not a version, throws inside this try.
                System.Version minimumVersion = new Version(iniData["Version"]["Minimum"]);

                Logger.LogInfo($"Comparing assembly versions. Runtime: {appVersion} Minimum: {minimumVersion}");

                result = appVersion < minimumVersion;
            }
            catch (Exception exc)
            {
                Logger.LogError("Could not read minimum version or assembly version.");
                Logger.LogError(exc);
            }
            // Stays false when anything above threw.
            return result;
        }

        private bool IsOlderThanCurrent(IniData iniData, string appVersionString)
        {
            bool result = false;
            try
            {
                System.Version appVersion = new Version(appVersionString);
                // The Current entry is read and parsed here in the same way as the minimum entry.
                System.Version minimumVersion = new Version(iniData["Version"]["Current"]);

                Logger.LogInfo($"Comparing assembly versions. Runtime: {appVersion} Current: {minimumVersion}");

                // Equal versions give false, so only a strictly newer Current entry starts an
                // update.
                result = appVersion < minimumVersion;
            }
            catch (Exception exc)
            {
                Logger.LogError("Could not read current version or assembly version.");
                Logger.LogError(exc);
            }
            return result;

        }
    }
}
