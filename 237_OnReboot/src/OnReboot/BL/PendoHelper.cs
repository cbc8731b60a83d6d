using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using System;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    /// <summary>
    /// Sends update-failure events to the analytics service, with one service instance created per
    /// publish.
    /// </summary>
    public static class PendoHelper
    {
        private static TrackingEventServiceFactory trackingEventServiceFactory = new TrackingEventServiceFactory();

        public static void PublishUpdateManagerErrorToPendo(string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage)
        {
            var service = trackingEventServiceFactory.CreatePendoTrackingEventService(Rallato.Common.EPelneroModule.OnReboot);

            // The error date carries only the day, with no time, formatted as MM/dd/yyyy.
            var trackingEvent = service.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.UpdateManagerAutoUpdateError.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.ErrorDateTime.GetDescription(), DateTime.Now.ToString("MM/dd/yyyy"))
                .AddProperty(PendoTrackingEventPropertyEnum.CurrentVersion.GetDescription(), currentVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.TargetVersion.GetDescription(), targetVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.ComputerName.GetDescription(), computerName)
                .AddProperty(PendoTrackingEventPropertyEnum.PackageId.GetDescription(), packageId)
                .AddProperty(PendoTrackingEventPropertyEnum.ErrorMessage.GetDescription(), errorMessage)
                .Build();

            service.Publish(trackingEvent);
        }
    }
}
