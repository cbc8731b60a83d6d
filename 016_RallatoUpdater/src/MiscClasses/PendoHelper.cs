/*
 * Sends update and install events to Pendo through a tracking service factory and logs each step
 * through the caller's logger. The factory and a file-system helper are resolved from the IoC
 * container once in the constructor and reused by every call. Install events come from a string or
 * from a file, which is read and deleted before anything is sent. Blank data is logged as an error
 * and nothing is published.
 */
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common;
using Rallato.Updater.Interfaces;
using System;

namespace Rallato.Updater.MiscClasses
{
    public class PendoHelper : IPendoHelper
    {
        private readonly ITrackingEventServiceFactory TrackingEventServiceFactory = null;
        private readonly IFileSystemHelper FileSystemHelper = null;

        public IIocContainer IocContainer { get; }

        /// <summary>
        /// Builds its own IocContainer; the other constructor takes a supplied one.
        /// </summary>
        public PendoHelper() : this(new IocContainer())
        { }

        public PendoHelper(IIocContainer container)
        {
            this.IocContainer = container;
            this.FileSystemHelper = container.ResolveFileSystemHelper();
            this.TrackingEventServiceFactory = container.ResolveTrackingEventServiceFactory();
        }

        /// <summary>
        /// Events go out under the UpdateManager module; the date uses MM/dd/yyyy with the current
        /// culture's date separator.
        /// </summary>
        public void PublishUpdateManagerErrorToPendo(ILogger logger, string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage)
        {
            var trackingEventService = this.TrackingEventServiceFactory.CreatePendoTrackingEventService(EPelneroModule.UpdateManager);
            var trackingEvent = trackingEventService.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.UpdateManager_AutoUpdate_Error.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.Date.GetDescription(), DateTime.Now.ToString("MM/dd/yyyy"))
                .AddProperty(PendoTrackingEventPropertyEnum.Current_Version.GetDescription(), currentVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Target_Version.GetDescription(), targetVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Computer_Name.GetDescription(), computerName)
                .AddProperty(PendoTrackingEventPropertyEnum.PackageID.GetDescription(), packageId)
                .AddProperty(PendoTrackingEventPropertyEnum.Error_Message.GetDescription(), errorMessage)
                .Build();

            // Logging happens before Publish, so this line shows what was built, not that delivery
            // succeeded; it reads five of the added properties back by their description keys and
            // leaves Date out.
            logger.LogThis($"Sending the event {trackingEvent.Name} with properties [{trackingEvent.Properties[PendoTrackingEventPropertyEnum.Current_Version.GetDescription()]},{trackingEvent.Properties[PendoTrackingEventPropertyEnum.Target_Version.GetDescription()]},{trackingEvent.Properties[PendoTrackingEventPropertyEnum.Computer_Name.GetDescription()]},{trackingEvent.Properties[PendoTrackingEventPropertyEnum.PackageID.GetDescription()]},{trackingEvent.Properties[PendoTrackingEventPropertyEnum.Error_Message.GetDescription()]}] to Pendo.");
            trackingEventService.Publish(trackingEvent);
        }

        /// <summary>
        /// Start and Finish lines are logged whether or not anything is published.
        /// </summary>
        public void SendInstallEventToPendo(ILogger logger, string eventName, string eventData)
        {
            logger.LogThis("***Communicating install information to event tracker (EventName:'" + eventName + "') -- Start.");

            // A blank event name falls back to RALLATOInstall_Unknown. The log lines still show
            // the name as it was passed in.
            string innerEventName = string.IsNullOrWhiteSpace(eventName) ? "RALLATOInstall_Unknown" : eventName;

            if (string.IsNullOrWhiteSpace(eventData))
            {
                logger.LogThis("***Communicating install event data to event tracker -- Error: Event data is empty.");
            }
            else
            {
                // The event data travels in the Error_Message property, the only property this
                // event carries.
                var trackingEventService = this.TrackingEventServiceFactory.CreatePendoTrackingEventService(EPelneroModule.Installer);
                var trackingEvent = trackingEventService.GetEventBuilder()
                    .SetEventName(innerEventName)
                    .AddProperty(PendoTrackingEventPropertyEnum.Error_Message.GetDescription(), eventData)
                     .Build();

                trackingEventService.Publish(trackingEvent);
            }

            logger.LogThis("***Communicating install information to event tracker (EventName:'" + eventName + "') -- Finish.");
        }

        /// <summary>
        /// Same as the four-argument overload with no extra data.
        /// </summary>
        public void SendInstallFileToPendo(ILogger logger, string eventName, string fileToSend)
        {
            SendInstallFileToPendo(logger, eventName, fileToSend, string.Empty);
        }

        public void SendInstallFileToPendo(ILogger logger, string eventName, string fileToSend, string additionalEventData)
        {
            logger.LogThis("***Communicating install information to event tracker (File:'" + fileToSend + "' EventName:'" + eventName + "') -- Start.");

            // The file is read and deleted before the emptiness check, so it is consumed even when
            // nothing ends up being sent.
            var dataToSend = ReadAndDeleteFile(logger, fileToSend);
            // Extra data comes first, then the file text, trimmed as a whole; with no extra data,
            // a file holding "abc" and a newline yields "abc". A null additionalEventData acts as
            // empty here.
            dataToSend = (additionalEventData + Environment.NewLine + dataToSend).Trim();

            string innerEventName = string.IsNullOrWhiteSpace(eventName) ? "RALLATOInstall_Unknown" : eventName;

            // Blank only when the file and the extra data are both empty or whitespace.
            if (string.IsNullOrWhiteSpace(dataToSend))
            {
                logger.LogThis("***Communicating install event data to event tracker -- Error: Event data is empty.");
            }
            else
            {
                var trackingEventService = this.TrackingEventServiceFactory.CreatePendoTrackingEventService(EPelneroModule.Installer);
                var trackingEvent = trackingEventService.GetEventBuilder()
                    .SetEventName(innerEventName)
                    .AddProperty(PendoTrackingEventPropertyEnum.Error_Message.GetDescription(), dataToSend)
                     .Build();

                trackingEventService.Publish(trackingEvent);
            }

            logger.LogThis("***Communicating install information to event tracker (File:'" + fileToSend + "' EventName:'" + eventName + "') -- Finish.");
        }

        /// <summary>
        /// Returns the file's text, or an empty string when the file does not exist; the text is
        /// still returned if deletion fails, which only logs a warning.
        /// </summary>
        private string ReadAndDeleteFile(ILogger logger, string fullFilePath)
        {
            if (this.FileSystemHelper.FileExists(fullFilePath))
            {
                var eventData = this.FileSystemHelper.FileReadAllText(fullFilePath);
                if (!this.FileSystemHelper.DeleteFile(fullFilePath))
                {
                    logger.LogThis("***Communicating install event data to event tracker -- Warning: Unable to delete '" + fullFilePath + "'");
                }

                return eventData;
            }

            return string.Empty;
        }
    }
}
