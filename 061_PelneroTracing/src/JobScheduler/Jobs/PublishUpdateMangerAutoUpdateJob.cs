/*
 * Scheduled job that reports whether auto-update is on. The on/off check is supplied as a
 * delegate, so this class holds no knowledge of where the setting lives. Each run evaluates the
 * delegate and publishes one event named by the description of the on or off member.
 */
using System;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using Brivino.Logging;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class PublishUpdateMangerAutoUpdateJob : ITrackEventJobAsync
    {
        private readonly ITrackingEventService _trackingEventService;
        /// <summary>
        /// Evaluated again on every run rather than once at construction, so a setting changed
        /// between runs is picked up.
        /// </summary>
        private readonly Func<bool> _isAutoUpdateOn;

        private readonly ILog log = Logging.MakeLogger(typeof(PublishUpdateMangerAutoUpdateJob));

        public PublishUpdateMangerAutoUpdateJob(ITrackingEventService trackingEventService, Func<bool> isAutoUpdateOn)
        {
            _trackingEventService = trackingEventService;
            _isAutoUpdateOn = isAutoUpdateOn;
        }

        public async Task ExecuteAsync()
        {
            await PublishAutoUpdateOnEventAsync();
        }

        private async Task PublishAutoUpdateOnEventAsync()
        {
            try
            {
                // The delegate runs inside the try, so an exception from it is logged and that run
                // publishes nothing.
                var eventType = _isAutoUpdateOn.Invoke()
                    ? PendoTrackingEventEnum.Pelnero_AutoUpdate_Is_On
                    : PendoTrackingEventEnum.Pelnero_AutoUpdate_Is_Off;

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
