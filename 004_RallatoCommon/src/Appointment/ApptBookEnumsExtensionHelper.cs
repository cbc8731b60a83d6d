/*
 * Converts appointment enums to the display strings that the scheduling code stores and parses
 * them back. The StringValue overloads are switch tables. ParseAppointmentType inverts the
 * EAppointmentType table only, so strings from the other two overloads do not always round-trip.
 */
using Pelnero.Common.Entities;

namespace Rallato.Common.Appointment
{
    public static class ApptBookEnumsExtensionHelper
    {
        #region ToString

        /// <summary>
        /// Open gives upper-case "OPEN" and every other value, including unnamed ones, gives
        /// "Fixed". Because ParseAppointmentType matches case exactly, "OPEN" parses to NoType, not
        /// Open.
        /// </summary>
        public static string StringValue(this EApptScheduleFlags theType)
        {
            switch (theType)
            {
                case EApptScheduleFlags.Open:
                    return "OPEN";
                case EApptScheduleFlags.ASAP:
                    return "ASAP";
                default:
                    return "Fixed";
            }
        }
        /// <summary>
        /// Values with no case, such as NoType, give an empty string. Each of the six named cases
        /// round-trips through ParseAppointmentType; for example, WillCall becomes "Will Call" and
        /// then WillCall again.
        /// </summary>
        public static string StringValue(this EAppointmentType theType)
        {
            var theTypeString = string.Empty;

            switch (theType)
            {
                case EAppointmentType.ASAP:
                    theTypeString = "ASAP";
                    break;
                case EAppointmentType.Broken:
                    theTypeString = "Broken";
                    break;
                case EAppointmentType.Fixed:
                    theTypeString = "Fixed";
                    break;
                case EAppointmentType.Open:
                    theTypeString = "Open";
                    break;
                case EAppointmentType.Pinboard:
                    theTypeString = "Pinboard";
                    break;
                case EAppointmentType.WillCall:
                    theTypeString = "Will Call";
                    break;
            }

            return theTypeString;
        }

        /// <summary>
        /// Unlisted values give an empty string. "CC" has no counterpart in ParseAppointmentType,
        /// so parsing it yields NoType.
        /// </summary>
        public static string StringValue(this EFillAppointmentType theType)
        {
            var fillType = string.Empty;

            switch (theType)
            {
                case EFillAppointmentType.ASAP:
                    fillType = "ASAP";
                    break;
                case EFillAppointmentType.Broken:
                    fillType = "Broken";
                    break;
                case EFillAppointmentType.Pinboard:
                    fillType = "Pinboard";
                    break;
                case EFillAppointmentType.WillCall:
                    fillType = "Will Call";
                    break;
                case EFillAppointmentType.CC:
                    fillType = "CC";
                    break;
            }

            return fillType;
        }

        #endregion

        #region Parse

        /// <summary>
        /// The match is exact and case-sensitive: null, empty, "open" or "WillCall" without the
        /// space all fall to NoType.
        /// </summary>
        public static EAppointmentType ParseAppointmentType(this string theTypeString)
        {
            switch (theTypeString)
            {
                case "ASAP":
                    return EAppointmentType.ASAP;
                case "Broken":
                    return EAppointmentType.Broken;
                case "Fixed":
                    return EAppointmentType.Fixed;
                case "Open":
                    return EAppointmentType.Open;
                case "Pinboard":
                    return EAppointmentType.Pinboard;
                case "Will Call":
                    return EAppointmentType.WillCall;
                default:
                    return EAppointmentType.NoType;
            }
        }
        #endregion
    }
}
