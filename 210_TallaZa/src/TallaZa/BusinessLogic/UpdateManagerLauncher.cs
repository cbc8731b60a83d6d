/*
 * Starts the update manager executable from the product's executable folder, with command-line
 * switches for mandatory, automatic or critical-only automatic installs. Each launch first checks
 * the executable's signature, then runs it without a window, blocks until it exits and returns its
 * exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class UpdateManagerLauncher : IUpdateManagerLauncher
    {
        private const string RUN_MUST_INSTALL_CMD = "/automatic /service_mustinstall";
        private const string RUN_AUTO_INSTALL_CMD = "/automatic /service_autoinstall"; 
        private const string RUN_AUTO_INSTALL_CRITICAL_CMD = "/automatic /service_autoinstall /critical_only";
        private const string UPDATER_EXECUTABLE_NAME = "updatemanager.exe";


        private readonly ILogger logger;
        private readonly string exePath;
        private readonly string updateManagerPath;

        public UpdateManagerLauncher(IocContainer container)
        {
            ISettingsProvider settingsProvider = container.ResolveSettingsProvider();
            logger = container.ResolveLogger();
            // Trailing backslashes are trimmed so the working directory ends without one.
            // Path.Combine then adds exactly one separator before the executable name.
            exePath = settingsProvider.GetExePath().TrimEnd('\\');
            updateManagerPath = Path.Combine(exePath, UPDATER_EXECUTABLE_NAME);
        }

        public int RunAutoInstallUpdates(bool isCriticalOnly)
        {
            if (isCriticalOnly)
            {
                return this.LaunchUpdateManager(RUN_AUTO_INSTALL_CRITICAL_CMD);
            }
            else
            {
                return this.LaunchUpdateManager(RUN_AUTO_INSTALL_CMD);
            }          
        }

        public int RunMustInstallUpdates()
        {
           return this.LaunchUpdateManager(RUN_MUST_INSTALL_CMD);
        }

        /// <summary>
        /// The parameter named RUN_MUST_INSTALL_CMD hides the constant of the same name and carries
        /// whichever switches the caller chose. A 0 comes back when the process exits with 0, and
        /// also when the signature check fails or the launch throws, so callers cannot tell these
        /// cases apart.
        /// </summary>
        private int LaunchUpdateManager(string RUN_MUST_INSTALL_CMD)
        {
            var retVal = 0;
            string error;
            bool badAlgorithm;
            bool isSignatureValid = CertValidator.CertificateChecker.EnsureFileIsProperlySigned(updateManagerPath, false, out error, out badAlgorithm);
            if (!isSignatureValid)
            {
                logger.WriteEntry("Update Manager assembly is not trusted!", EventLogEntryType.Warning);
            }
            else
            {
                // The badAlgorithm flag only adds a warning; the launch still goes ahead because
                // the signature check itself passed.
                if (badAlgorithm)
                {
                    logger.WriteEntry(error, EventLogEntryType.Warning);
                }
                try
                {

                    var processInfo = new ProcessStartInfo()
                    {
                        FileName = updateManagerPath,
                        Arguments = RUN_MUST_INSTALL_CMD,
                        WorkingDirectory = exePath,
                        CreateNoWindow = true,
                    };

                    var updateProcess = Process.Start(processInfo);
                    // Blocks the calling thread until the update manager exits, so the call lasts
                    // as long as the whole install.
                    updateProcess.WaitForExit();
                    retVal = updateProcess.ExitCode;
                    logger.WriteEntry("Launch UpdateManager success: Process Exit code - " + retVal.ToString(), EventLogEntryType.Information);
                }
                catch (Exception e)
                {
                    logger.WriteEntry("Launch UpdateManager failed.  Error: " + e.Message, EventLogEntryType.Error);
                }
            }
            return retVal;
        }
    }
}
