/*
 * Sends updater errors, install events and install files to Pendo, logging through the given
 * logger.
 */
using Pelnero.Tracing.EventTracking.Pendo;

namespace Rallato.Updater.Interfaces
{
    public interface IPendoHelper
    {
        /// <summary>
        /// Carries current and target versions, computer, package and error text for one failure.
        /// </summary>
        void PublishUpdateManagerErrorToPendo(ILogger logger, string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage);
        void SendInstallEventToPendo(ILogger logger, string eventName, string eventData);
        void SendInstallFileToPendo(ILogger logger, string eventName, string fileToSend);
        void SendInstallFileToPendo(ILogger logger, string eventName, string fileToSend, string additionalEventData);
    }
}
