/*
 * Scheduled job that reports which patient-selection screen is configured for the current Windows
 * user. It reads the UseSimpleSelectPatient value from that user's registry key. It then publishes
 * one event named by the description of either the simple or the classic selection member.
 */
using System;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using Brivino.Logging;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class PublishSelectPatientConfigurationJob : ITrackEventJobAsync
    {
        private readonly ITrackingEventService _trackingEventService;
        private readonly ILog log = Logging.MakeLogger(typeof(PublishUpdateMangerAutoUpdateJob));

        public PublishSelectPatientConfigurationJob(ITrackingEventService trackingEventService)
        {
            _trackingEventService = trackingEventService;
        }

        public async Task ExecuteAsync()
        {
            // OpenSubKey returns null when the key is absent, and the null-conditional chain then
            // yields null, which is not "1", so a missing key or value reports the classic screen.
            // This read runs outside the try in PublishEventAsync, so a registry exception reaches
            // the scheduler.
            var regKey= Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General");
            // The value is compared as text: a DWORD 1 or a string "1" selects simple, while 0,
            // "true" or any other value selects classic.
            await PublishEventAsync(regKey?.GetValue("UseSimpleSelectPatient")?.ToString() == "1");
        }

        private async Task PublishEventAsync(bool isSimpleSelectPatientConfiguration)
        {
            try
            {
                var eventType = isSimpleSelectPatientConfiguration
                    ? PendoTrackingEventEnum.Pelnero_SimpleSelectPatient_Enabled
                    : PendoTrackingEventEnum.Pelnero_OldClassicSelectPatient_Enabled;

                var trackingEvent = _trackingEventService.GetEventBuilder()
                    .SetEventName(eventType.GetDescription())
                    .Build();
                
                await _trackingEventService.PublishAsync(trackingEvent);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }
    }
}
