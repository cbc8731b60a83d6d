/*
 * Converts between TrackingEvent and the Pendo DTO in both directions, maps description text back
 * to event and property members, and converts between DateTime and Unix timestamps.
 */
using Pelnero.Tracing.EventTracking.Pendo.Dtos;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using System;

namespace Pelnero.Tracing.EventTracking.Pendo
{
    public interface IPendoEventConverter
    {
        TrackingEvent Convert(PendoTrackEventDto pendoTrackingEvent);
        PendoTrackEventDto Convert(TrackingEvent trackingEvent);
        PendoTrackingEventPropertyEnum GetTrackEventPropertyEnum(string description);
        PendoTrackingEventEnum GetTrackEventEnum(string description);
        DateTime ToDateTime(long unixTimestamp);
        long ToUnixTimeStamp(DateTime date);
    }
}
