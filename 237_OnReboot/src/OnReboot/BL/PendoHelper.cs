/*
 * Builds one update-error tracking event from the caller's details and publishes it through a
 * tracking service. A single factory, created once when the class is first used, is shared by
 * every call, and each call asks it for a fresh service bound to the update-manager module.
 */
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using System;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    public static class PendoHelper
    {
        private static TrackingEventServiceFactory trackingEventServiceFactory = new TrackingEventServiceFactory();

        public static void PublishUpdateManagerErrorToPendo(string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage)
        {
            var service = trackingEventServiceFactory.CreatePendoTrackingEventService(Rallato.Common.EPelneroModule.UpdateManager);

            // The builder collects the event name and six properties, each keyed by an enum's
            // description. The date property holds only the local day in month/day/year form, with
            // no time.
            var trackingEvent = service.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.UpdateManager_AutoUpdate_Error.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.Date.GetDescription(), DateTime.Now.ToString("MM/dd/yyyy"))
                .AddProperty(PendoTrackingEventPropertyEnum.Current_Version.GetDescription(), currentVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Target_Version.GetDescription(), targetVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.Computer_Name.GetDescription(), computerName)
                .AddProperty(PendoTrackingEventPropertyEnum.PackageID.GetDescription(), packageId)
                .AddProperty(PendoTrackingEventPropertyEnum.Error_Message.GetDescription(), errorMessage)
                .Build();

            // No exception is caught in this method, so a failure here reaches the caller.
            service.Publish(trackingEvent);
        }
    }
}
