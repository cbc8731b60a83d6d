/*
 * Sends an update-error event to the tracking service for the update module. The event carries
 * today's date, the current and target versions, the computer name, the package id and the error
 * message. Each call builds and publishes one event.
 */
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using System;

namespace Updater_OnWorkComplete.BL
{
    public static class PendoHelper
    {
        /// <summary>
        /// One factory shared by every call; each publish creates its own service from it.
        /// </summary>
        private static TrackingEventServiceFactory trackingEventServiceFactory = new TrackingEventServiceFactory();

        public static void PublishUpdateManagerErrorToPendo(string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage)
        {
            var pendoService = trackingEventServiceFactory.CreatePendoTrackingEventService(Rallato.Common.EPelneroModule.UpdateManager);
            // The date property is the local date only, formatted as two-digit month, two-digit
            // day and four-digit year.
            var newEvent = pendoService.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.UpdateManager_AutoUpdate_Error.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.Date.GetDescription(), DateTime.Now.ToString("MM/dd/yyyy"))
                .AddProperty(PendoTrackingEventPropertyEnum.Current_Version.GetDescription(), currentVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Target_Version.GetDescription(), targetVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Computer_Name.GetDescription(), computerName)
                .AddProperty(PendoTrackingEventPropertyEnum.PackageID.GetDescription(), packageId)
                .AddProperty(PendoTrackingEventPropertyEnum.Error_Message.GetDescription(), errorMessage)
                .Build();
            pendoService.Publish(newEvent);
        }
    }
}
