/*
 * Scheduled job that publishes one event for each provider record that has an email address,
 * saying whether that address is unique or shared with another record. It loads all records once.
 * For each record it counts matches across the whole list, then publishes, awaiting each send
 * before the next. Each event carries the provider id, the email and the uniqueness label.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using Pelnero.Tracing.JobScheduler.Jobs.Interfaces;
using Brivino.Logging;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class PublishUserEmailTrendsJob : ITrackEventJobAsync
    {
        private readonly ITrackingEventService _trackingEventService;
        private readonly IErxProvInfoService _erxProvInfoService;

        private readonly ILog log = Logging.MakeLogger(typeof(PublishUserEmailTrendsJob));

        public PublishUserEmailTrendsJob(ITrackingEventService trackingEventService, IErxProvInfoService erxProvInfoService)
        {
            _trackingEventService = trackingEventService;
            _erxProvInfoService = erxProvInfoService;
        }

        public async Task ExecuteAsync()
        {
            await PublishEventAsync();
        }

        private async Task PublishEventAsync()
        {
            try
            {
                var erxProvInfoRecords = _erxProvInfoService.LoadAllRecords();
                foreach (var erxProvInfoRecord in erxProvInfoRecords)
                {
                    // Null and empty emails are skipped. A whitespace-only email is not skipped,
                    // and after trimming it matches other whitespace-only emails.
                    if (string.IsNullOrEmpty(erxProvInfoRecord.Email)) continue;
                    
                    // Compares trimmed emails case-sensitively across every record, including this
                    // one, so the count is at least 1 and shared means more than 1. For example,
                    // emails "A", "A " and "B" give shared, shared and unique. Null emails never
                    // match, because the null-conditional yields null. The scan repeats for each
                    // record, so the work grows with the square of the record count.
                    var isShared = erxProvInfoRecords.Count(erx =>
                                       erx.Email?.Trim() == erxProvInfoRecord.Email.Trim()) > 1;
                    
                    var trackingEvent = _trackingEventService.GetEventBuilder()
                        .SetEventName(PendoTrackingEventEnum.User_Email_Address_Trends.GetDescription())
                        .AddProperty(PendoTrackingEventPropertyEnum.Pelnero_UserID.GetDescription(),
                            erxProvInfoRecord.Providerid)
                        .AddProperty(PendoTrackingEventPropertyEnum.Email_Value.GetDescription(),
                            erxProvInfoRecord.Email)
                        .AddProperty(PendoTrackingEventPropertyEnum.Email_Uniqueness.GetDescription(),
                            isShared ? "shared_within_practice" : "unique")
                        .Build();

                    // Awaited one at a time. An exception anywhere in the loop ends the run, so
                    // the records after it get no event.
                    await _trackingEventService.PublishAsync(trackingEvent);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }
    }
}
