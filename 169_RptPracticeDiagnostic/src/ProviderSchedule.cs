using System;
using Rallato.PORep.Practice;
using Rallato.PORep.Production;
using Rallato.Persist;
using Rallato.Persist.Core;
using Prac = Rallato.PORep.Practice;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// One provider's available days and hours, from the schedules, and booked and broken hours,
    /// from the appointments, for the previous month, this month up to the as-of date, the next
    /// month and the year to date. Available time is worked out as the Daily Huddle's schedule
    /// (058) does it; times are in hours.
    /// </summary>
    public class ProviderSchedule
    {
        private string m_providerID;
        private DatabaseData m_databaseData;
        private AppointmentData m_apptData;
        private RscUseRecord m_defaultSchedule;
        private EntityCollection<RscUseRecord> m_defaultScheduleCollection;
        private EntityCollection<RscUseRecord> m_scheduledWeeks;
        private PracticeSchedule m_practiceSchedule;
        private bool[] m_tmpDay5MinuteTimeBlock;
        private Prac.ProviderSchedule _providerDefaultSchedule;
        private EntityCollection<ProviderScheduleException> _providerScheduleExceptionList;

        public decimal MTD_prevProviderAvailableDays { get; private set; }
        public decimal MTD_providerAvailableDays { get; private set; }
        public decimal YTD_providerAvailableDays { get; private set; }

        public decimal MTD_prevProviderAvailableTime { get; private set; }
        public decimal MTD_providerAvailableTime { get; private set; }
        public decimal Next_providerAvailableTime { get; private set; }
        public decimal YTD_providerAvailableTime { get; private set; }

        public decimal MTD_prevTotalProviderScheduledTime { get; private set; }
        public decimal MTD_totalProviderScheduledTime { get; private set; }
        public decimal Next_totalProviderScheduledTime { get; private set; }
        public decimal YTD_totalProviderScheduledTime { get; private set; }

        public decimal MTD_prevProviderBrokenAppointments { get; private set; }
        public decimal MTD_providerBrokenAppointments { get; private set; }
        public decimal Next_providerBrokenAppointments { get; private set; }
        public decimal YTD_providerBrokenAppointments { get; private set; }

        public decimal MTD_prevProviderBrokenApptScheduledHours { get; private set; }
        public decimal MTD_providerBrokenApptScheduledHours { get; private set; }
        public decimal Next_providerBrokenApptScheduledHours { get; private set; }
        public decimal YTD_providerBrokenApptScheduledHours { get; private set; }

        public ProviderSchedule(string providerID, AppointmentData apptData, DatabaseData databaseData)
        {
            m_providerID = providerID;
            m_apptData = apptData;
            m_databaseData = databaseData;

            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                _providerDefaultSchedule = Prac.ProviderSchedule.GetDefaultProviderSchedule(connection, providerID);
                int dayOfWeek = (int)m_databaseData.m_earliestProductionDate.DayOfWeek;
                DateTime firstDayOfWeek = m_databaseData.m_earliestProductionDate.AddDays(-dayOfWeek);
                _providerScheduleExceptionList = ProviderScheduleException.GetProviderScheduleExceptions(connection, providerID, firstDayOfWeek, m_databaseData.m_lastDayOfNextMonth);
            }

            m_scheduledWeeks = RscUseRecord.GetPatByStatusAndVisitTypeOne(providerID, m_databaseData.m_earliestScheduleWeekDate);
            m_defaultScheduleCollection = RscUseRecord.GetDefaultByRscId(providerID, DateTime.MinValue);
            m_practiceSchedule = databaseData.m_PracticeSchedule;
            // 288 five-minute blocks make a day.
            m_tmpDay5MinuteTimeBlock = new bool[288];

            FillAvailableDays();
            FillScheduledTime();
            FillBrokenAppointments();
        }

        /// <summary>The first day of the month before the as-of date's.</summary>
        public DateTime PreviousMonthDate
        {
            get { return m_databaseData.m_firstDayOfPreviousMonth; }
        }

        public void ClearMemory()
        {
            m_databaseData = null;
            m_apptData = null;
            m_scheduledWeeks = null;
            m_defaultScheduleCollection = null;
            _providerScheduleExceptionList = null;
        }

        private bool InPreviousMonth(DateTime day)
        {
            return day.Month == PreviousMonthDate.Month && day.Year == PreviousMonthDate.Year;
        }

        private bool InThisMonth(DateTime day)
        {
            return day >= m_databaseData.m_firstDayOfThisMonth && day <= m_databaseData.m_asOfDate;
        }

        private bool InNextMonth(DateTime day)
        {
            return day.Month == m_databaseData.m_firstDayOfNextMonth.Month && day.Year == m_databaseData.m_firstDayOfNextMonth.Year;
        }

        private bool InYear(DateTime day)
        {
            return day >= m_databaseData.m_firstDayOfYear && day <= m_databaseData.m_asOfDate;
        }

        private void FillAvailableDays()
        {
            // Weeks (RscUse records) start on Sunday.
            for (DateTime loopWeek = m_databaseData.m_earliestScheduleWeekDate;
                loopWeek <= m_databaseData.m_lastDayOfNextMonth; loopWeek = loopWeek.AddDays(7))
            {
                RscUseRecord weeklyPracticeRec = m_practiceSchedule.FindProviderRscUseRec(loopWeek);
                RscUseRecord weeklyProviderRec = FindProviderRscUseRec(loopWeek);
                for (int dayIndex = 0; dayIndex <= 6; dayIndex++)
                {
                    DateTime day = loopWeek.AddDays(dayIndex);
                    if (day >= m_databaseData.m_earliestProductionDate && day <= m_databaseData.m_lastDayOfNextMonth &&
                        !m_practiceSchedule.IsPracticeHoliday(day) &&
                        DoesProviderWorkOnDay(dayIndex, weeklyPracticeRec, weeklyProviderRec))
                    {
                        AddDay(day);
                    }
                }
            }
        }

        /// <summary>
        /// Later checks override earlier ones: the practice default, the practice's weekly record,
        /// the provider default (only without a weekly record), then the provider's weekly record.
        /// </summary>
        private bool DoesProviderWorkOnDay(int dayOfWeek, RscUseRecord todaysPracticeRec, RscUseRecord todaysProviderRec)
        {
            bool returnValue = true;
            if (m_practiceSchedule.PracticeDefaultSchedule != null)
            {
                returnValue = dayOfWeek == 0
                    ? m_practiceSchedule.PracticeDefaultSchedule.DayUseType[5] < 255
                    : m_practiceSchedule.PracticeDefaultSchedule.DayUse[6 * dayOfWeek - 2] < 255;
            }
            if (todaysPracticeRec != null && todaysPracticeRec.Date > m_databaseData.EarlyDate)
            {
                returnValue = todaysPracticeRec.DayUseType[dayOfWeek] != (int)RscUseRecord.EDayUse.Closed;
            }
            if (returnValue && DefaultSchedule != null && todaysProviderRec == null)
            {
                returnValue = dayOfWeek == 0
                    ? DefaultSchedule.DayUseType[5] < 255
                    : DefaultSchedule.DayUse[6 * dayOfWeek - 2] < 255;
            }
            if (todaysProviderRec != null && todaysProviderRec.Date > m_databaseData.EarlyDate)
            {
                returnValue = (todaysProviderRec.DayUseType[dayOfWeek] & (int)RscUseRecord.EDayUse.Closed) != (int)RscUseRecord.EDayUse.Closed;
            }
            return returnValue;
        }

        private RscUseRecord FindProviderRscUseRec(DateTime day)
        {
            foreach (RscUseRecord week in m_scheduledWeeks)
            {
                if (week.Date == day)
                    return week;
            }
            return null;
        }

        /// <summary>A worked day: its scheduled hours, and the day itself where it has any.</summary>
        private void AddDay(DateTime day)
        {
            decimal hours = GetScheduledTotalMinutes(day) / 60M;
            decimal worked = hours > 0 ? 1 : 0;
            if (InPreviousMonth(day))
            {
                MTD_prevProviderAvailableTime += hours;
                MTD_prevProviderAvailableDays += worked;
            }
            else if (InThisMonth(day))
            {
                MTD_providerAvailableTime += hours;
                MTD_providerAvailableDays += worked;
            }
            else if (InNextMonth(day))
            {
                Next_providerAvailableTime += hours;
            }
            if (InYear(day))
            {
                YTD_providerAvailableTime += hours;
                YTD_providerAvailableDays += worked;
            }
        }

        /// <summary>
        /// A closed practice exception gives 0; a provider exception its own minutes; a practice
        /// exception its hours if the provider normally works that weekday; else the provider's default.
        /// </summary>
        private decimal GetScheduledTotalMinutes(DateTime theDay)
        {
            PracticeScheduleException practiceException = PracticeScheduleException.GetPracticeScheduleException(
                theDay, m_databaseData.PracticeScheduleExceptionList);
            if (practiceException != null && practiceException.Closed_flag == (int)RptDailyHuddle.EClosedFlag.Closed)
                return 0;

            ProviderScheduleException providerException = ProviderScheduleException.GetProviderScheduleException(theDay, _providerScheduleExceptionList);
            if (providerException != null)
                return providerException.TotalMinutes();
            if (practiceException != null)
                return _providerDefaultSchedule != null && _providerDefaultSchedule.TotalMinutes(theDay) > 0 ? practiceException.TotalMinutes() : 0;
            return _providerDefaultSchedule != null ? _providerDefaultSchedule.TotalMinutes(theDay) : 0;
        }

        /// <summary>The provider's default week, else the practice's, else a new default one.</summary>
        public RscUseRecord DefaultSchedule
        {
            get
            {
                if (m_defaultSchedule == null)
                {
                    if (m_defaultScheduleCollection != null && m_defaultScheduleCollection.Count > 0)
                        m_defaultSchedule = m_defaultScheduleCollection[0];
                    else if (m_practiceSchedule.PracticeDefaultSchedule != null)
                        m_defaultSchedule = m_practiceSchedule.PracticeDefaultSchedule;
                    else
                    {
                        m_defaultSchedule = new RscUseRecord();
                        m_defaultSchedule.SetupNewDefaultPracticeSchedule();
                    }
                }
                return m_defaultSchedule;
            }
        }

        /// <summary>
        /// The provider's booked hours. Without double-booked time, overlaps within a day are merged
        /// in the five-minute block grid (the appointments come sorted by date).
        /// </summary>
        private void FillScheduledTime()
        {
            bool includeDouble = m_databaseData.m_filterOptions.IncludeDoubleScheduledTime;
            DateTime lastDate = DateTime.MinValue;
            foreach (ApptRecord apptRec in m_apptData.GetAppointmentRecords())
            {
                if (apptRec.ProviderId != m_providerID)
                    continue;
                if (includeDouble)
                {
                    AddScheduledTime(apptRec.Date, apptRec.AppointLen / 60M);
                    continue;
                }
                if (lastDate != apptRec.Date)
                {
                    if (lastDate != DateTime.MinValue)
                        AddScheduledTime(lastDate, GetBlockMinutes() / 60M);
                    lastDate = apptRec.Date;
                    Array.Clear(m_tmpDay5MinuteTimeBlock, 0, m_tmpDay5MinuteTimeBlock.Length);
                }
                int firstBlock = (int)apptRec.Time.TotalMinutes / 5;
                int lastBlock = firstBlock + apptRec.AppointLen / 5;
                for (int i = firstBlock; i < lastBlock && i < m_tmpDay5MinuteTimeBlock.Length; i++)
                    m_tmpDay5MinuteTimeBlock[i] = true;
            }
            if (!includeDouble && lastDate != DateTime.MinValue)
                AddScheduledTime(lastDate, GetBlockMinutes() / 60M);
        }

        private decimal GetBlockMinutes()
        {
            decimal minutes = 0;
            foreach (bool block in m_tmpDay5MinuteTimeBlock)
                if (block)
                    minutes += 5;
            return minutes;
        }

        private void AddScheduledTime(DateTime day, decimal hours)
        {
            if (InPreviousMonth(day))
                MTD_prevTotalProviderScheduledTime += hours;
            else if (InThisMonth(day))
                MTD_totalProviderScheduledTime += hours;
            else if (InNextMonth(day))
                Next_totalProviderScheduledTime += hours;
            if (InYear(day))
                YTD_totalProviderScheduledTime += hours;
        }

        /// <summary>The provider's broken appointments and the hours they had booked.</summary>
        private void FillBrokenAppointments()
        {
            foreach (ApptRecord apptRec in m_apptData.BrokenApptRecords)
            {
                if (apptRec.ProviderId != m_providerID)
                    continue;
                decimal hours = apptRec.AppointLen / 60M;
                if (InPreviousMonth(apptRec.Date))
                {
                    MTD_prevProviderBrokenAppointments++;
                    MTD_prevProviderBrokenApptScheduledHours += hours;
                }
                else if (InThisMonth(apptRec.Date))
                {
                    MTD_providerBrokenAppointments++;
                    MTD_providerBrokenApptScheduledHours += hours;
                }
                else if (InNextMonth(apptRec.Date))
                {
                    Next_providerBrokenAppointments++;
                    Next_providerBrokenApptScheduledHours += hours;
                }
                if (InYear(apptRec.Date))
                {
                    YTD_providerBrokenAppointments++;
                    YTD_providerBrokenApptScheduledHours += hours;
                }
            }
        }
    }
}
