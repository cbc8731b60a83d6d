using System;
using System.Diagnostics;
using System.Threading;
using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    /// <summary>
    /// The service's periodic work (every two minutes): unless stopping, runs the Update Manager in its
    /// must-install service mode, which installs the updates that are due on this machine. It is not run
    /// while another Update Manager is installing (Install\InstallStatus "InProgress") or after a failed
    /// run ("Failed": the user must run the Update Manager).
    /// </summary>
    public class Worker
    {
        private readonly CancellationToken token;
        private readonly IIocContainer container;
        private readonly ILogger logger;

        public Worker(CancellationToken token, IIocContainer container)
        {
            this.token = token;
            this.container = container;
            logger = container.ResolveLogger();
        }

        public void StartWork()
        {
            StartWork(container.ResolveUpdateManagerLauncher().RunMustInstallUpdates);
        }

        public void StartWork(Func<int> runMustInstallUpdates)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            string installStatus = container.ResolveRegistryHelper().GetProductRegistryValue("Install", "InstallStatus");
            if (string.Equals(installStatus, "InProgress", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(installStatus, "Failed", StringComparison.InvariantCultureIgnoreCase))
            {
                logger.WriteEntry("Check for MustInstall Updates skipped: Update Manager install status is " + installStatus + ".", EventLogEntryType.Information);
                return;
            }

            int result = runMustInstallUpdates();
            logger.WriteEntry("Check for MustInstall Updates finished with result " + result + ".", EventLogEntryType.Information);
        }
    }
}
