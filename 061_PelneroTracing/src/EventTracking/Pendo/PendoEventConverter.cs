/*
 * Translates between the program's TrackingEvent and the Pendo track-event DTO in both directions.
 * The outbound Convert flattens the tracking context into reserved property keys, whose names are
 * the Descriptions of PendoTrackingEventPropertyEnum members. The inbound Convert reads those same
 * keys back to rebuild a PelneroTrackingEventContext. Times travel as Unix milliseconds, written
 * by ToUnixTimeStamp and read by ToDateTime. The two GetTrack...Enum methods map a description
 * string back to its enum member by checking every member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Tracing.EventTracking.Pelnero;
using Pelnero.Tracing.EventTracking.Pendo.Dtos;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common.Helpers;

namespace Pelnero.Tracing.EventTracking.Pendo
{
    public class PendoEventConverter : IPendoEventConverter
    {
        /// <summary>
        /// Rebuilds a TrackingEvent from a DTO. The event id, client id and version keys are
        /// optional: a missing event id becomes an empty string, and missing client values become
        /// null. The client-module key is read with the indexer, so it must be present or
        /// KeyNotFoundException is thrown. The DTO's full property dictionary is passed on, so the
        /// reserved keys also stay in the event's Properties.
        /// </summary>
        public TrackingEvent Convert(PendoTrackEventDto pendoTrackEvent)
        {
            var properties = new Dictionary<PendoTrackingEventPropertyEnum, string>();
            pendoTrackEvent.Properties.ForEach(property =>
            {
                properties[GetTrackEventPropertyEnum(property.Key)] = property.Value;
            });
            
            // A present event id must parse as a GUID, or new Guid throws FormatException. It is
            // rewritten in the default lowercase hyphenated form, so an uppercase or brace-wrapped
            // id comes back normalized.
            return new TrackingEvent(pendoTrackEvent.Properties.Keys.Contains(PendoTrackingEventPropertyEnum.Common_Property_EventId.GetDescription())
                    ? new Guid(pendoTrackEvent.Properties[PendoTrackingEventPropertyEnum.Common_Property_EventId.GetDescription()])
                        .ToString()
                    : string.Empty,
                pendoTrackEvent.Event,
                ToDateTime(pendoTrackEvent.Timestamp),
                new PelneroTrackingEventContext(
                    pendoTrackEvent.Properties.Keys.Contains(PendoTrackingEventPropertyEnum.Common_Property_ClientId.GetDescription())
                        ? pendoTrackEvent.Properties[PendoTrackingEventPropertyEnum.Common_Property_ClientId.GetDescription()]
                        : null,
                    pendoTrackEvent.Properties.Keys.Contains(PendoTrackingEventPropertyEnum.Common_Property_Version.GetDescription())
                        ? pendoTrackEvent.Properties[PendoTrackingEventPropertyEnum.Common_Property_Version.GetDescription()]
                        : null,
                    pendoTrackEvent.Properties[PendoTrackingEventPropertyEnum.Common_ClientModuleId.GetDescription()],
                    pendoTrackEvent.AccountId,
                    pendoTrackEvent.VisitorId), pendoTrackEvent.Properties);
        }

        /// <summary>
        /// Flattens a TrackingEvent into the Pendo DTO shape. Caller properties are copied first
        /// and the reserved keys are written after them, so a caller property that reuses a
        /// reserved key name is overwritten by the context value.
        /// </summary>
        public PendoTrackEventDto Convert(TrackingEvent trackingEvent)
        {
            var properties = new Dictionary<string, string>();
            trackingEvent.Properties.ForEach(prop => { properties.Add(prop.Key, prop.Value); });
            properties[PendoTrackingEventPropertyEnum.Common_Property_ClientId.GetDescription()] = trackingEvent.TrackingContext.ClientId;
            properties[PendoTrackingEventPropertyEnum.Common_Property_Version.GetDescription()] = trackingEvent.TrackingContext.ClientVersion;
            properties[PendoTrackingEventPropertyEnum.Common_Property_EventId.GetDescription()] = trackingEvent.EventId.ToString();
            // Requires the context to be a PelneroTrackingEventContext; any other type throws
            // InvalidCastException.
            properties[PendoTrackingEventPropertyEnum.Common_ClientModuleId.GetDescription()] = ((PelneroTrackingEventContext)trackingEvent.TrackingContext).ClientModuleId;
            // Time is the local clock at the moment of conversion, in 24-hour HH:mm:ss form, not
            // the event's EventTime; the event time travels separately as the Unix timestamp.
            properties["Time"] = DateTime.Now.ToString("HH:mm:ss");

            // An empty or whitespace user id falls back to the machine name, so the combined
            // identity below always has a non-empty user part.
            var userId = string.IsNullOrWhiteSpace(trackingEvent.TrackingContext.UserId)
                ? System.Environment.MachineName
                : trackingEvent.TrackingContext.UserId;

            // The third argument joins user and organization with a space: user "u7" and
            // organization "42" give "u7 42". A null organization gives "u7 " because
            // concatenation treats null as empty, while the second argument uses "" for it.
            return new PendoTrackEventDto
            (
               trackingEvent.Name,
               trackingEvent.TrackingContext.OrganizationId ?? "",
               userId + " " + trackingEvent.TrackingContext.OrganizationId,
               ToUnixTimeStamp(trackingEvent.EventTime),
               properties,
               new PendoTrackContextDto()
            );
        }

        /// <summary>
        /// Checks each enum member in turn and returns the one whose Description equals the text,
        /// compared ordinally and case-sensitively. When nothing matches, FirstOrDefault yields the
        /// enum's zero value instead of throwing.
        /// </summary>
        public PendoTrackingEventPropertyEnum GetTrackEventPropertyEnum(string description)
        {
            return ((PendoTrackingEventPropertyEnum[]) Enum.GetValues(typeof(PendoTrackingEventPropertyEnum))).Cast<PendoTrackingEventPropertyEnum>()
                .FirstOrDefault(v => v.GetDescription() == description);
        }

        /// <summary>
        /// Same lookup as GetTrackEventPropertyEnum, but over PendoTrackingEventEnum.
        /// </summary>
        public PendoTrackingEventEnum GetTrackEventEnum(string description)
        {
            return ((PendoTrackingEventEnum[]) Enum.GetValues(typeof(PendoTrackingEventEnum))).Cast<PendoTrackingEventEnum>()
                .FirstOrDefault(v => v.GetDescription() == description);
        }

        /// <summary>
        /// Reads the value as milliseconds since the Unix epoch and converts it to the machine's
        /// local time. For example, 1500 is 1.5 seconds after the epoch, shifted by the local
        /// offset.
        /// </summary>
        public DateTime ToDateTime(long unixTimestamp)
        {
           return  DateTimeOffset.FromUnixTimeMilliseconds(unixTimestamp).LocalDateTime;
        }

        /// <summary>
        /// Inverse of ToDateTime: a Local or Unspecified DateTime is read with the local offset and
        /// a Utc one with zero offset. The result is expressed as milliseconds since the Unix
        /// epoch.
        /// </summary>
        public long ToUnixTimeStamp(DateTime date)
        {
            return new DateTimeOffset(date).ToUnixTimeMilliseconds();
        }
    }
}
