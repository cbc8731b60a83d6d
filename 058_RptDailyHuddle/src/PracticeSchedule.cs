/*
 * Loads the practice's resource-use records for the "-PR-" resource once, in the constructor: a
 * default schedule and the records fetched for the earliest week date. It then answers holiday,
 * open-day and per-day record lookups from those in-memory records. Where no stored default or
 * week record exists, a new record set up with default contents takes its place. IsPracticeOpen
 * checks the default schedule first and lets the matching week record only narrow the answer.
 */
using System;
using Rallato.Persist;
using Rallato.PORep.Production;
using Rallato.Controls.Core;

namespace RptDailyHuddle
{
    public class PracticeSchedule
    {
        RscUseRecord m_practiceDefaultSchedule;
        RscUseRecord m_practiceWeekSchedule;
        EntityCollection<RscUseRecord> m_practiceSchedule;
        DateTime m_earliestWeekDate;

        public PracticeSchedule(DateTime earliestWeekDate)
        {
            m_earliestWeekDate = earliestWeekDate;

            // DateTime.MinValue is the date passed for the default schedule lookup.
            DateTime defaultDate = DateTime.MinValue;
            EntityCollection<RscUseRecord> defaultRscUse = RscUseRecord.GetDefaultByRscId("-PR-", defaultDate);
            m_practiceSchedule = RscUseRecord.GetPatByStatusAndVisit("-PR-", m_earliestWeekDate);

            // When several default records come back, only the first is used.
            if (defaultRscUse != null && defaultRscUse.Count > 0)
            {
                m_practiceDefaultSchedule = defaultRscUse[0];
            }
            else
            {
                m_practiceDefaultSchedule = new RscUseRecord();
                m_practiceDefaultSchedule.SetupDefaultPracticeSchedule();
            }


            if (m_practiceSchedule != null && m_practiceSchedule.Count > 0)
            {
                m_practiceWeekSchedule = m_practiceSchedule[0];
            }
            else
            {
                m_practiceWeekSchedule = new RscUseRecord();
                m_practiceWeekSchedule.SetupNewDefaultPracticeSchedule();
            }
        }

        /// <summary>
        /// Holidays are checked against the default schedule only, never a week record.
        /// </summary>
        public bool IsPracticeHoliday(DateTime day)
        {
            return m_practiceDefaultSchedule.IsPracticeHoliday(day);
        }

        public RscUseRecord PracticeDefaultSchedule
        {
            get
            {
                return m_practiceDefaultSchedule;
            }
        }

        public RscUseRecord FindProviderRscUseRec(DateTime day)
        {
            int index = 0;
            int providerScheduleIndex = 0;
            bool found = false;

            // Stops at the first record whose Date equals day exactly, time of day included.
            for (index = 0; index < m_practiceSchedule.Count && found == false; index++)
            {
                if (m_practiceSchedule[index].Date == day)
                {
                    found = true;
                    providerScheduleIndex = index;
                }
            }

            // Falls back to the default schedule when no record's date matches.
            return (found == true) ? m_practiceSchedule[providerScheduleIndex] : m_practiceDefaultSchedule;
        }

        RscUseRecord GetWeekSchedule(DateTime firstDayOfWeek)
        {
            // Starting from the default means a week without its own record uses the default
            // schedule.
            RscUseRecord weekSchedule = m_practiceDefaultSchedule;
            bool found = false;

            for (int index = 0; m_practiceSchedule != null && index < m_practiceSchedule.Count && found == false; index++)
            {
                if (m_practiceSchedule[index].Date == firstDayOfWeek)
                {
                    weekSchedule = m_practiceSchedule[index];
                    found = true;
                }
            }

            return weekSchedule;
        }

        /// <summary>
        /// Subtracting dayOfWeek from scheduleDay gives the week's first day: a Wednesday with
        /// dayOfWeek 3 steps back three days to the Sunday, whose record is then looked up.
        /// </summary>
        public bool IsPracticeOpen(int dayOfWeek, DateTime scheduleDay)
        {
            bool result = true;

            //calculate the the first day of the week

            DateTime firstDayOfWeek = scheduleDay.AddDays(-(double)dayOfWeek);

            // find the schedule from the list practice schedule collection for the week

            RscUseRecord tempRec = GetWeekSchedule(firstDayOfWeek);

            // A default record dated after year 1700 is read per day from DayUseType, where 0
            // means open. Otherwise byte pairs are checked: Sunday uses DayUseType[4] and [5],
            // Monday (1) uses DayUse[3] and [4]; the day counts as closed only when both bytes are
            // 0xFF.
            if (m_practiceDefaultSchedule.Date.Year > 1700)
            {
                result = m_practiceDefaultSchedule.DayUseType[dayOfWeek] == 0;
            }
            else
            {
                if (dayOfWeek == 0) // Sunday
                {
                    result = !(m_practiceDefaultSchedule.DayUseType[4] == 0xFF && 
                               m_practiceDefaultSchedule.DayUseType[5] == 0xFF);
                }
                else
                {
                    result = !(m_practiceDefaultSchedule.DayUse[6 * dayOfWeek - 3] == 0xFF &&
                               m_practiceDefaultSchedule.DayUse[6 * dayOfWeek - 2] == 0xFF);                   
                }
            }

            // The week record can only close a day the default left open, never reopen one, and
            // only when its date year exceeds 1700.
            if (result == true)
            {
 	            if (tempRec.Date.Year > 1700)
                {
                    result = tempRec.DayUseType[dayOfWeek] == 0;
                }
            }

            return result;
        }
    }
}
