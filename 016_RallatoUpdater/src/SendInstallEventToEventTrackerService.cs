/*
 * Forwards install events to a tracker type loaded from Rallato.Common.dll. An event arrives
 * either as a name and data or as a file whose text becomes the data. Both paths meet in
 * ValidateAndSendInstallEvent, which fills in a default name and drops empty data.
 * SendModuleEventToTracker then makes the cross-domain call under the module name "Install".
 */
using Rallato.Updater.Interfaces;
using System;
using System.IO;
using System.Reflection;
using CertValidator;

namespace Rallato.Updater
{
    /// <summary>
    /// Sends install events to the tracker in Rallato.Common.dll. Failures are logged, never
    /// thrown.
    /// </summary>
    public class SendInstallEventToEventTrackerService
    {
        private readonly IFileSystemHelper fileSystemHelper;
        private readonly ISettingsProvider settingsProvider;
        private readonly ILogger logger;

        public SendInstallEventToEventTrackerService(IFileSystemHelper fileSystemHelper, ISettingsProvider settingsProvider, ILogger logger)
        {
            this.fileSystemHelper = fileSystemHelper;
            this.settingsProvider = settingsProvider;
            this.logger = logger;
        }

        public void SendInstallFile(string eventName, string fullFilePath)
        {
            SendInstallFile(eventName, fullFilePath, string.Empty);
        }

        /// <summary>
        /// The log lines bracket the whole operation, so a Finish entry appears even when nothing
        /// was sent.
        /// </summary>
        public void SendInstallFile(string eventName, string fullFilePath, string additionalEventData)
        {
            this.logger.LogThis($"***Communicating install information to event tracker (File:'{fullFilePath}' EventName:'{eventName}') -- Start.");
            this.PrepareAndSendInstallEvent(fullFilePath, additionalEventData, eventName);
            this.logger.LogThis($"***Communicating install information to event tracker (File:'{fullFilePath}' EventName:'{eventName}') -- Finish.");
        }

        public void SendInstallEvent(string eventName, string eventData)
        {
            this.logger.LogThis($"***Communicating install information to event tracker (EventName:'{eventName}') -- Start.");
            this.ValidateAndSendInstallEvent(eventName, eventData);
            this.logger.LogThis($"***Communicating install information to event tracker (EventName:'{eventName}') -- Finish.");
        }

        private void PrepareAndSendInstallEvent(string fullFilePath, string additionalEventData, string finalEventName)
        {
            // The file is deleted as soon as it is read, before sending, so its data is not kept
            // if the send later fails.
            string trackerEventData = this.ReadAndDeleteFile(fullFilePath);

            // The extra data comes first. Trim removes the joining newline when either part is
            // empty, so a missing file plus empty extra data leaves nothing, and no event is sent.
            string eventText = (additionalEventData + Environment.NewLine + trackerEventData).Trim();

            this.ValidateAndSendInstallEvent(finalEventName, eventText);
        }

        private string ReadAndDeleteFile(string fullFilePath)
        {
            if (this.fileSystemHelper.FileExists(fullFilePath))
            {
                var fileText = this.fileSystemHelper.FileReadAllText(fullFilePath);

                if (!this.fileSystemHelper.DeleteFile(fullFilePath))
                {
                    this.logger.LogThis($"***Communicating install event data to event tracker -- Warning: Unable to delete '{fullFilePath}'");
                }

                return fileText;
            }

            // A missing file counts as no data rather than as an error.
            return string.Empty;
        }

        private void ValidateAndSendInstallEvent(string eventName, string eventData)
        {
            // A blank name is replaced by a fixed default, but blank or whitespace-only data stops
            // the send with a logged error.
            var finalEventName = string.IsNullOrWhiteSpace(eventName) ? "RALLATOInstall_Unknown" : eventName;

            if (string.IsNullOrWhiteSpace(eventData))
            {
                this.logger.LogThis("***Communicating install event data to event tracker -- Error: Event data is empty.");
                return;
            }

            this.SendModuleEventToTracker("Install", finalEventName, eventData);
        }

        /// <summary>
        /// Virtual so that a subclass can replace the tracker call. Loads the assembly from the
        /// bytes read after the signature check into a new AppDomain. Then invokes the public
        /// static Tracker.OverrideModuleTrackSynchronous with module, name and data. A missing type
        /// throws because throwOnError is true, and that exception lands in the catch below.
        /// </summary>
        protected virtual void SendModuleEventToTracker(string module, string eventName, string eventData)
        {
            AppDomain createdDomain = null;
            try
            {
                var dllFullPath = Path.Combine(this.settingsProvider.EXEPath, "Rallato.Common.dll");
                string certificateMessage;
                // Only a signed Rallato.Common.dll is used.
                if (CertificateChecker.EnsureFileIsProperlySigned(dllFullPath, false, out certificateMessage))
                {
                    var byteAssembly = File.ReadAllBytes(dllFullPath);
                    createdDomain = AppDomain.CreateDomain("CommonDllAppDomain");
                    var dllType = createdDomain.Load(byteAssembly).GetType("Rallato.Common.Tracker.Tracker", true, false);
                    dllType.InvokeMember("OverrideModuleTrackSynchronous",
                                         BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                         null,
                                         null,
                                         new object[] {module, eventName, eventData});
                }
                else
                {
                    this.logger.LogThis("CheckUpdateRights: Unable to load Rallato.Common.dll.");
                }
            }
            catch (Exception e)
            {
                this.logger.LogThis("OverrideModuleTrackSynchronous external function error: " + e.Message);
            }
            finally
            {
                // Unloading runs whether or not the call succeeded, so a failed call does not
                // leave the domain behind.
                if (createdDomain != null) { AppDomain.Unload(createdDomain); }
            }
        }
    }
}
