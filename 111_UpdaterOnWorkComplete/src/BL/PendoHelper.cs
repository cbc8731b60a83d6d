using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using System;

namespace Updater_OnWorkComplete.BL
{
    public static class PendoHelper
    {
        private static TrackingEventServiceFactory trackingEventServiceFactory = new TrackingEventServiceFactory();

        public static void PublishUpdateManagerErrorToPendo(string currentVersion, string targetVersion, string computerName, string packageId, string errorMessage)
        {
            // Sends one UpdateManagerError event with the date and version details; a failure to
            // publish goes up to the caller.
            var pendoService = trackingEventServiceFactory.CreatePendoTrackingEventService(Rallato.Common.EPelneroModule.UpdateManager);
            var newEvent = pendoService.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.UpdateManagerError.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.DateCurrent.GetDescription(), DateTime.Now.ToString("MM/dd/yyyy"))
                .AddProperty(PendoTrackingEventPropertyEnum.CurrentVersion.GetDescription(), currentVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.TargetVersion.GetDescription(), targetVersion)
                .AddProperty(PendoTrackingEventPropertyEnum.MachineName.GetDescription(), computerName)
                .AddProperty(PendoTrackingEventPropertyEnum.PackageId.GetDescription(), packageId)
                .AddProperty(PendoTrackingEventPropertyEnum.ErrorMessage.GetDescription(), errorMessage)
                .Build();
            pendoService.Publish(newEvent);
        }
    }
}
