/*
 * Serializable message describing an update in progress: status, title, server, whether modules
 * must be closed, and a wait timeout. FromComputerId has no constructor parameter and is set
 * afterward.
 */
using System;

namespace UpdateManager.Core.Utils {
    [Serializable]
    public sealed class UpdatingProcessInfo {
        public UpdatingProcessInfo() { }

        public UpdatingProcessInfo(EUpdateProgressStatus computerStatus, string updateTitle, string serverName, bool closeModulesRequired, int waitTimeout)
        {
            ComputerStatus = computerStatus;
            UpdateTitle = updateTitle;
            ServerName = serverName;
            CloseModulesRequired = closeModulesRequired;
            WaitTimeout = waitTimeout;
        }

        public EUpdateProgressStatus ComputerStatus { get; set; }

        public string UpdateTitle { get; set; }

        public bool CloseModulesRequired { get; set; }

        public string ServerName { get; set; }

        public string FromComputerId { get; set; }

        public int WaitTimeout { get; set; }
    }
}
