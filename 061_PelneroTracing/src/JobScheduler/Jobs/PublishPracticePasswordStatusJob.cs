/*
 * Scheduled job that reports whether practice passwords are enabled. It reads the flag from
 * IProviderAccountService and builds one event named by the Pelnero_Passwords_Enabled_or_Disabled
 * description. The event has a Password_Status property of "enabled" or "disabled" and is
 * published through the tracking service. Any exception raised while reading, building or
 * publishing is caught and its message and stack trace are logged.
 */
using System;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using Pelnero.Tracing.JobScheduler.Jobs.Interfaces;
using Brivino.Logging;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class PublishPracticePasswordStatusJob : ITrackEventJobAsync
    {
        private readonly ITrackingEventService _trackingEventService;
        private readonly IProviderAccountService _providerAccountService;
        private readonly ILog log = Logging.MakeLogger(typeof(PublishPracticePasswordStatusJob));

        public PublishPracticePasswordStatusJob(ITrackingEventService trackingEventService,
            IProviderAccountService providerAccountService)
        {
            _trackingEventService = trackingEventService;
            _providerAccountService = providerAccountService;
        }

        /// <summary>
        /// Does not throw for a failing read or build, because PublishEventAsync logs those errors
        /// itself.
        /// </summary>
        public async Task ExecuteAsync()
        {
            await PublishEventAsync();
        }

        private async Task PublishEventAsync()
        {
            try
            {
                // The database read sits inside the try, so a missing row or an unexpected column
                // type is logged and that run publishes no event.
                var passwordsAreEnabled = _providerAccountService.ArePasswordsEnabled();
                var trackingEvent = _trackingEventService.GetEventBuilder()
                    .SetEventName(PendoTrackingEventEnum.Pelnero_Passwords_Enabled_or_Disabled.GetDescription())
                    .AddProperty(PendoTrackingEventPropertyEnum.Password_Status.GetDescription(),
                        passwordsAreEnabled ? "enabled" : "disabled")
                    .Build();
                // Send failures are caught and logged inside PublishAsync, not by the catch below.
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
