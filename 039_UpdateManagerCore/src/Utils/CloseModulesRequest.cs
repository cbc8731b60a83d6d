/*
 * Serializable message carrying an update status, a notification title, a server name and a wait
 * timeout. The parameterless constructor lets it be built empty and filled through setters;
 * FromComputerId is set separately because no constructor takes it.
 */
using System;

namespace UpdateManager.Core.Utils {
    [Serializable]
    public sealed class CloseModulesRequest {
      public CloseModulesRequest() { }

      public CloseModulesRequest(EUpdateProgressStatus computerStatus, string notificationTitle, string serverName, int waitTimeout)
      {
          ComputerStatus = computerStatus;
          NotificationTitle = notificationTitle;
          ServerName = serverName;
          WaitTimeout = waitTimeout;
      }

      public EUpdateProgressStatus ComputerStatus { get; set; }

      public string NotificationTitle { get; set; }

      public string ServerName { get; set; }

      public string FromComputerId { get; set; }

      public int WaitTimeout { get; set; }
    }
}
