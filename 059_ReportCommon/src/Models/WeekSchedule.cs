/*
 * Weekly working schedule built either from a practice default schedule or from a stored record
 * whose byte buffer is decoded. For a record, the start date decides the Custom or Default layout
 * first, because validation, the week's byte offset and the holiday format all depend on it. Valid
 * data is decoded into up to 21 start and 21 end slot times, holidays, per-day minute totals and a
 * time unit; invalid data only sets the Invalid type. FillHours must follow FillData, since it
 * clears zero-day marks for days that still have minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.PORep.Practice;
using Report.Common.Data;

namespace Report.Common.Models
{
    public class WeekSchedule : ProviderSchedule
    {
        /// <summary>
        /// Custom: the record has a start date; Default: its start date is DateTime.MinValue;
        /// Invalid: the data is null or fails IsValidData.
        /// </summary>
        public enum WeekType
        {
            Custom,
            Default,
            Invalid
        }

        public const string PracticeId = "-PR-";

        private const int ScheduledVacation = 2;
        private const int ScheduledVacationWithAppointment = 3;
        private const int HolidayStartIndex = 150;
        private const int MaxHolidays = 100;
        private const int HolidaySize = 4;
        private const int CustomWeekStartIndex = 539;
        private const int DefaultWeekStartIndex = 4;
        private const int DefaultTimeUnit = 6;
        /// <summary>
        /// 84 bytes hold 42 two-byte values: 21 start slots (7 days × 3) followed by 21 end slots.
        /// </summary>
        private const int WeekSize = 12 * 7;
        private const int WeekOffset = 8;
        private const int DivideOffset = 12;
        private const int MultiplyOffset = 5;
        /// <summary>
        /// Largest accepted slot value in 5-minute steps; 288 decodes to 24:00.
        /// </summary>
        private const int MinDayValue = 12 * 24;
        private const int LeapYear = 4;
        private const int ColorBytesEnd = 4;
        private const int EndTimeSlotStartIndex = 7 * 3;
        private const int TimeSlots = 3;
        private const int TimeSlotLengthIndex = 88;
        private const int TimeSlotMultiplier = 5;
        private const int MinutesInHour = 60;

        protected WeekSchedule()
        {
        }

        /// <summary>
        /// No byte data is decoded here, so ZeroDay stays empty and Total comes only from the
        /// cloned times.
        /// </summary>
        public WeekSchedule(PracticeSchedule defaultSchedule)
        {
            Holidays = new Dictionary<DateTime, bool>();
            Total = new Dictionary<DayOfWeek, short>();
            ZeroDay = new HashSet<DayOfWeek>();
            TimeUnit = DefaultTimeUnit;

            ScheduleType = WeekType.Default;
            Type = EResourceType.Practice;
            Id = PracticeId;

            defaultSchedule.ShallowClone(this);
            FillHours();
        }

        public WeekSchedule(SchedulePersistent record)
        {
            Holidays = new Dictionary<DateTime, bool>();
            Total = new Dictionary<DayOfWeek, short>();
            ZeroDay = new HashSet<DayOfWeek>();

            record.ShallowClone(this);
            // ScheduleType must be set before IsValidData, FillData and FillHolidays, which all
            // branch on it.
            ScheduleType = record.StartDate == DateTime.MinValue ? WeekType.Default : WeekType.Custom;

            if (IsValidData(record.Data))
            {
                FillData(record.Data);
                FillHolidays(record.Data, record.StartDate);
                FillHours();
                TimeUnit = GetTimeUnit(record.Data);
            }
            else
            {
                // Holidays, Total and ZeroDay stay empty and TimeUnit keeps its default.
                ScheduleType = WeekType.Invalid;
            }
        }

        public Dictionary<DateTime, bool> Holidays { get; protected set; }

        public Dictionary<DayOfWeek, short> Total { get; protected set; }

        public HashSet<DayOfWeek> ZeroDay { get; protected set; }

        public WeekType ScheduleType { get; protected set; }

        public DateTime StartDate { get; protected set; }

        public EResourceType Type { get; protected set; }

        public string Id { get; protected set; }

        public byte TimeUnit { get; protected set; }

        /// <summary>
        /// Reads little-endian 16-bit values from the week block and assigns them in order to the
        /// Sunday through Saturday start slots 1 to 3, then to the end slots. The buffer must reach
        /// start + 84, or indexing throws.
        /// </summary>
        private void FillData(IReadOnlyList<byte> data)
        {
            int start = ScheduleType == WeekType.Custom ? CustomWeekStartIndex : DefaultWeekStartIndex;
            int end = start + WeekSize;
            int setIndex = 0;

            for (int index = start; index < end; index += 2)
            {
                // The second byte is the high byte: bytes 0x66, 0x00 give 102.
                int value = (((int)data[index + 1] & 0xFF) << 8) + ((int)data[index] & 0xFF);

                // 0xFFFF marks the slot's day as a zero day; because it is above 288, the slot is
                // then skipped.
                if (value == 0xFFFF)
                {
                    AddZeroDay(setIndex);
                }

                // Out-of-range values leave the slot unset but still advance setIndex, so later
                // values keep their positions.
                if (value > MinDayValue)
                {
                    setIndex += 1;
                    continue;
                }

                // The value counts 5-minute steps: 102 gives 8 h and 6 × 5 = 30 min, i.e. 08:30.
                int hour = value / DivideOffset;
                int minutes = value % DivideOffset * MultiplyOffset;
                var time = new TimeSpan(hour, minutes, 0);

                switch (setIndex)
                {
                    case 0:
                        Sunday_start_time1 = time;
                        break;
                    case 1:
                        Sunday_start_time2 = time;
                        break;
                    case 2:
                        Sunday_start_time3 = time;
                        break;
                    case 3:
                        Monday_start_time1 = time;
                        break;
                    case 4:
                        Monday_start_time2 = time;
                        break;
                    case 5:
                        Monday_start_time3 = time;
                        break;
                    case 6:
                        Tuesday_start_time1 = time;
                        break;
                    case 7:
                        Tuesday_start_time2 = time;
                        break;
                    case 8:
                        Tuesday_start_time3 = time;
                        break;
                    case 9:
                        Wednesday_start_time1 = time;
                        break;
                    case 10:
                        Wednesday_start_time2 = time;
                        break;
                    case 11:
                        Wednesday_start_time3 = time;
                        break;
                    case 12:
                        Thursday_start_time1 = time;
                        break;
                    case 13:
                        Thursday_start_time2 = time;
                        break;
                    case 14:
                        Thursday_start_time3 = time;
                        break;
                    case 15:
                        Friday_start_time1 = time;
                        break;
                    case 16:
                        Friday_start_time2 = time;
                        break;
                    case 17:
                        Friday_start_time3 = time;
                        break;
                    case 18:
                        Saturday_start_time1 = time;
                        break;
                    case 19:
                        Saturday_start_time2 = time;
                        break;
                    case 20:
                        Saturday_start_time3 = time;
                        break;
                    case 21:
                        Sunday_end_time1 = time;
                        break;
                    case 22:
                        Sunday_end_time2 = time;
                        break;
                    case 23:
                        Sunday_end_time3 = time;
                        break;
                    case 24:
                        Monday_end_time1 = time;
                        break;
                    case 25:
                        Monday_end_time2 = time;
                        break;
                    case 26:
                        Monday_end_time3 = time;
                        break;
                    case 27:
                        Tuesday_end_time1 = time;
                        break;
                    case 28:
                        Tuesday_end_time2 = time;
                        break;
                    case 29:
                        Tuesday_end_time3 = time;
                        break;
                    case 30:
                        Wednesday_end_time1 = time;
                        break;
                    case 31:
                        Wednesday_end_time2 = time;
                        break;
                    case 32:
                        Wednesday_end_time3 = time;
                        break;
                    case 33:
                        Thursday_end_time1 = time;
                        break;
                    case 34:
                        Thursday_end_time2 = time;
                        break;
                    case 35:
                        Thursday_end_time3 = time;
                        break;
                    case 36:
                        Friday_end_time1 = time;
                        break;
                    case 37:
                        Friday_end_time2 = time;
                        break;
                    case 38:
                        Friday_end_time3 = time;
                        break;
                    case 39:
                        Saturday_end_time1 = time;
                        break;
                    case 40:
                        Saturday_end_time2 = time;
                        break;
                    case 41:
                        Saturday_end_time3 = time;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                setIndex += 1;
            }
        }

        /// <summary>
        /// Maps a slot index to its day: end slots are shifted back by 21, then there are three
        /// slots per day; 25 → 4 → 1, Monday, matching DayOfWeek with Sunday as 0.
        /// </summary>
        private void AddZeroDay(int setIndex)
        {
            var index = setIndex;

            if (index >= EndTimeSlotStartIndex)
            {
                index -= EndTimeSlotStartIndex;
            }

            index /= TimeSlots;

            var day = (DayOfWeek)index;
            ZeroDay.Add(day);
        }

        /// <summary>
        /// Custom: bytes 0 to 6 flag the seven days from startDate, with 2 or 3 meaning vacation,
        /// and every day gets an entry, true or false. Default: starting at byte 150, up to 100
        /// four-byte entries give month and day, ending at a zero month and day.
        /// </summary>
        private void FillHolidays(IReadOnlyList<byte> data, DateTime startDate)
        {
            if (ScheduleType == WeekType.Custom)
            {
                for (int i = 0; i <= 6; i++)
                {
                    Holidays.Add(startDate.AddDays(i), data[i] == ScheduledVacation || data[i] == ScheduledVacationWithAppointment);
                }
            }
            else
            {
                int index = HolidayStartIndex;
                for (int i = 0; i < MaxHolidays; i++)
                {
                    if (data[index] == 0 && data[index + 1] == 0)
                    {
                        break;
                    }

                    // Year 4 is a leap year, so 29 February is accepted; an invalid month or day
                    // throws, and a repeated date throws on Add.
                    Holidays.Add(new DateTime(LeapYear, data[index], data[index + 1]), true);
                    index += HolidaySize;
                }
            }
        }

        /// <summary>
        /// Walks seven consecutive dates from DateTime.MinValue so each DayOfWeek appears once,
        /// storing TotalMinutes for it cast to short; Total must start empty or Add throws.
        /// </summary>
        private void FillHours()
        {
            DateTime start = DateTime.MinValue;
            foreach (int i in Enumerable.Range(0, 7))
            {
                DateTime day = start.AddDays(i);
                var minutes = (short)TotalMinutes(day);
                Total.Add(day.DayOfWeek, minutes);

                // A day marked 0xFFFF in one slot but with minutes from other slots is not a zero
                // day.
                if (ZeroDay.Contains(day.DayOfWeek) && minutes != 0)
                {
                    ZeroDay.Remove(day.DayOfWeek);
                }
            }
        }

        /// <summary>
        /// Custom data is accepted whenever it is non-null; Default data needs a non-zero byte at
        /// index 4 or later, so a buffer that is all zero past its first four bytes is invalid.
        /// </summary>
        private bool IsValidData(IReadOnlyList<byte> data)
        {
            if (data == null)
            {
                return false;
            }

            if (ScheduleType == WeekType.Custom)
            {
                return true;
            }

            for (int i = ColorBytesEnd; i < data.Count; i++)
            {
                if (data[i] != 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only Default practice records get a time unit, and all others get 0. With integer
        /// division, a value of 2 at index 88 gives 60 / 2 = 30 and 30 / 5 = 6; a value of 4 gives
        /// 3; a value of 0 throws DivideByZeroException.
        /// </summary>
        private byte GetTimeUnit(IReadOnlyList<byte> recordData)
        {
            if (Type == EResourceType.Practice && ScheduleType == WeekType.Default)
            {
                return (byte)((MinutesInHour / recordData[TimeSlotLengthIndex]) / TimeSlotMultiplier);
            }

            return 0;
        }
    }
}
