/*
 * Computes, for one provider, minutes of available time and minutes of booked appointment time in
 * four windows: the prior day, the huddle day, month to date, and the rest of the current month
 * after the huddle day. The constructor loads the provider's default schedule, the provider's
 * schedule exceptions and the weekly records. FillAvailableDays then walks week by week and adds
 * each working day's minutes, which GetScheduledTotalMinutes works out. FillScheduledTime sums
 * this provider's appointments from the shared DatabaseData. Every date, the practice schedule and
 * the appointment list come from the DatabaseData passed in, so it must already be filled. The
 * windows overlap: a huddle-day minute counts both as today and as month to date.
 */
using System;
using Rallato.PORep.Practice;
using Rallato.PORep.Production;
using Rallato.PORep.SysAdmin;
using Rallato.Persist;
using Prac = Rallato.PORep.Practice;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;

namespace RptDailyHuddle
{
    public class ProviderSchedule
    {

        /// <summary>
        /// Booked-time totals. FillScheduledTime adds to them, and a caller reads them once the
        /// constructor has returned.
        /// </summary>
        public decimal prevDayProviderScheduledTime;
        public decimal todayProviderScheduledTime;
        public decimal MTD_ProviderScheduledTime;
        public decimal scheduledProviderScheduledTime;

        /// <summary>
        /// Set lazily by the DefaultSchedule getter and kept for later calls.
        /// </summary>
        private RscUseRecord m_defaultSchedule;
        private EntityCollection<RscUseRecord> m_defaultScheduleCollection;
        private EntityCollection<RscUseRecord> m_scheduledWeeks;
        private PracticeSchedule m_practiceSchedule;
        /// <summary>
        /// Scratch bitmap for one appointment day at a time. 288 blocks of 5 minutes make 1440
        /// minutes, one full day. It is cleared whenever FillScheduledTime moves to a new date.
        /// </summary>
        private bool[] m_tmpDay5MinuteTimeBlock;

        private Prac.ProviderSchedule _providerDefaultSchedule;
        private EntityCollection<Prac.ProviderScheduleException> _providerScheduleExceptionList;

        private DatabaseData m_databaseData;

        /// <summary>
        /// Available-time totals in minutes. Only AddDayToProduction changes them.
        /// </summary>
        public decimal prevDayProviderAvailableTime { get; private set; }
        public decimal todayProviderAvailableTime { get; private set; }
        public decimal MTD_providerAvailableTime { get; private set; }
        public decimal scheduledProviderAvailableTime { get; private set; }

        public string m_providerID;


		public ProviderSchedule( string providerID, DatabaseData databaseData )
		{
			m_databaseData = databaseData;
            m_providerID = providerID;

            

            using(Connection connection = Manager.GetNewConnection())
            {
                connection.Open();

                _providerDefaultSchedule = Prac.ProviderSchedule.GetDefaultProviderSchedule(connection, providerID);

                // One day before the first of next month is the last day of the current month,
                // which is the end of the exception range.
                DateTime lastDayOfMonth = m_databaseData.m_firstDayOfNextMonth.AddDays(-1);

                // DayOfWeek counts Sunday as 0, so subtracting it steps back to the Sunday on or
                // before the first day of the previous month. If that day is a Wednesday (3), the
                // range starts 3 days earlier.
                int dayOfWeek = (int)m_databaseData.m_firstDayOfPreviousMonth.DayOfWeek;
                DateTime firstDayOfWeek = m_databaseData.m_firstDayOfPreviousMonth.AddDays(-dayOfWeek);

                _providerScheduleExceptionList = ProviderScheduleException.GetProviderScheduleExceptions(connection, providerID, firstDayOfWeek, lastDayOfMonth);
            }
            
            // Weekly provider records from the earliest schedule week on. FindProviderRscUseRec
            // searches this list for each week.
            m_scheduledWeeks = RscUseRecord.GetPatByStatusAndVisitTypeOne( providerID, m_databaseData.m_earliestScheduleWeekDate );

            DateTime minDate = System.DateTime.MinValue;
			// The first record of this collection, when there is one, becomes DefaultSchedule.
			m_defaultScheduleCollection = RscUseRecord.GetDefaultByRscId(providerID, minDate);

            m_practiceSchedule = databaseData.m_PracticeSchedule;
            
            //Opperation Cadence is 288 5-minute time-blocks
            m_tmpDay5MinuteTimeBlock = new bool[288];
            // Must come after the allocation above, because clearTmpTimeBlock walks the array's
            // length.
            clearTmpTimeBlock();

            // The totals start at zero because both Fill methods only add with +=. Those methods
            // must run last, after every list and schedule above is loaded.
            prevDayProviderAvailableTime = 0;
            todayProviderAvailableTime = 0;
            MTD_providerAvailableTime = 0;
            scheduledProviderAvailableTime = 0;

            prevDayProviderScheduledTime = 0;
            todayProviderScheduledTime = 0;
            MTD_ProviderScheduledTime = 0;
            scheduledProviderScheduledTime = 0;

            FillAvailableDays(); 

            FillScheduledTime();
                
            
            
		}

        private void FillAvailableDays()
        {
            // Get current week date (which should be the Sunday of the current week) from the huddle date...
            for (DateTime loopWeek = m_databaseData.m_earliestScheduleWeekDate;
                loopWeek <= m_databaseData.m_LastDayOfThisMonth; loopWeek = loopWeek.AddDays(7))
            {
                // Steps one week at a time up to the last day of this month. The last week may run
                // past the month end; DayIsWithinTimeFrame drops those extra days.
                FillWeek( loopWeek );
            }
        }

        private void FillWeek( DateTime currentWeek )
        {
            RscUseRecord weeklyPracticeRec;
            //Patient Day (RscUseRecord) starts on Sunday.
            DateTime day = currentWeek;
            RscUseRecord weeklyProviderRec;

            // Both weekly records are looked up once, by the week's first day, and reused for all
            // seven days; dayIndex selects the day inside each record.
            weeklyPracticeRec = m_practiceSchedule.FindProviderRscUseRec( day );
            weeklyProviderRec = FindProviderRscUseRec( day );

            for( int dayIndex = 0; dayIndex <= 6; dayIndex++ )
            {
                day = currentWeek.AddDays(dayIndex);
                // A day adds minutes only if it is inside the production range, is not a practice
                // holiday and is a working day for the provider.
                if( DayIsWithinTimeFrame( day ) )
                {
                    if (m_practiceSchedule.IsPracticeHoliday(day) == false)
                    {
                        if (DoesProviderWorkOnDay(dayIndex, weeklyPracticeRec, weeklyProviderRec))
                        {
                            AddDayToProduction(day);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides in layers, and each later layer can override an earlier one: practice default,
        /// then practice weekly record, then provider default (used only when there is no provider
        /// weekly record), then provider weekly record. Day 0 reads DayUseType[5], and day 3 reads
        /// DayUse[6*3-2] = DayUse[16]. A value below 255 counts as working.
        /// </summary>
        private bool DoesProviderWorkOnDay(int dayOfWeek, RscUseRecord todaysPracticeRec, RscUseRecord todaysProviderRec)
        {
            bool returnValue = true;

            // Clamping keeps the indexes in range: days 1 to 6 read DayUse[4] through DayUse[34],
            // and DayUseType is read at 0 to 6.
            if (dayOfWeek < 0) dayOfWeek = 0;
            if (dayOfWeek > 6) dayOfWeek = 6;

            if (returnValue)
            {
                if (m_practiceSchedule.PracticeDefaultSchedule != null)
                {
                    if (dayOfWeek == 0)
                    {
                        returnValue = m_practiceSchedule.PracticeDefaultSchedule.DayUseType[5] < 255;
                    }
                    else
                    {
                        returnValue = m_practiceSchedule.PracticeDefaultSchedule.DayUse[6 * dayOfWeek - 2] < 255;
                    }
                }
            }

            // A weekly record dated on or before EarlyDate is ignored. A later one replaces the
            // default result outright, so an open day can turn a false back into true.
            if (todaysPracticeRec != null && todaysPracticeRec.Date > m_databaseData.EarlyDate)
            {
                //If Day Closed, don't schedule patients
                if ((todaysPracticeRec.DayUseType[dayOfWeek]) == (int)RscUseRecord.EDayUse.Closed)
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }
            }
            if (returnValue)
            {
                // Runs only while the day still counts as working and there is no provider weekly
                // record. A closed practice default or practice weekly record therefore cannot be
                // reopened here.
                if (DefaultSchedule != null && todaysProviderRec == null)
                {
                    if (dayOfWeek == 0)
                    {
                        returnValue = DefaultSchedule.DayUseType[5] < 255;
                    }
                    else
                    {
                        returnValue = DefaultSchedule.DayUse[6 * dayOfWeek - 2] < 255;
                    }
                }
            }

            //User Entered Data should trump all else.
            if (todaysProviderRec != null && todaysProviderRec.Date > m_databaseData.EarlyDate)
            {
                //If Provider isn't working, don't schedule patients
                if ((todaysProviderRec.DayUseType[dayOfWeek] & (int)RscUseRecord.EDayUse.Closed)
                    == (int)RscUseRecord.EDayUse.Closed)
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }
            }
                
            return returnValue;
        }

        /// <summary>
        /// Linear scan that stops at the first exact DateTime match, so a time-of-day part on
        /// either side prevents a match.
        /// </summary>
        private RscUseRecord FindProviderRscUseRec(DateTime day)
        {
            int cnt = 0;
            int rscCnt = 0;
            bool foundRsc;

            cnt = 0;
            foundRsc = false;
            // Returns the first week record whose date matches exactly; a day that is not a week
            // start returns null.
            while ((cnt < m_scheduledWeeks.Count) && (foundRsc == false ))
            {
                if (m_scheduledWeeks[cnt].Date == day)
                {
                    foundRsc = true;
                    rscCnt = cnt;
                }
                cnt++;
            }

            if (foundRsc)
                return m_scheduledWeeks[rscCnt];
            else return null;
        }

        /// <summary>
        /// Both bounds are inclusive: the earliest production date and the last day of the month
        /// both count.
        /// </summary>
        private bool DayIsWithinTimeFrame(DateTime day)
        {
            bool returnValue = false;
            if (day >= m_databaseData.m_earliestProductionDate && day <= m_databaseData.m_LastDayOfThisMonth)
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// A day can land in several totals. The huddle day adds to both today and month to date.
        /// The prior day also adds to month to date when it falls in this month. Days after the
        /// huddle day, up to the month end, go to the scheduled total.
        /// </summary>
        private void AddDayToProduction(DateTime theDay)
        {            
            decimal totalMinutes;
 
            totalMinutes = 0;
            
            totalMinutes = GetScheduledTotalMinutes(theDay);

            if (theDay == m_databaseData.m_priorDate)
                prevDayProviderAvailableTime += totalMinutes;

            if (theDay == m_databaseData.m_huddleDate)
                todayProviderAvailableTime += totalMinutes;

            if (theDay >= m_databaseData.m_firstDayOfThisMonth && theDay <= m_databaseData.m_huddleDate)
                MTD_providerAvailableTime += totalMinutes;

            if (theDay > m_databaseData.m_huddleDate && theDay <= m_databaseData.m_LastDayOfThisMonth )
                scheduledProviderAvailableTime += totalMinutes;
        }

        /// <summary>
        /// Priority: a closed practice exception gives 0. Otherwise a provider exception's minutes
        /// win, then the practice exception's minutes, then the provider default's minutes for that
        /// day. With none of these the result is 0.
        /// </summary>
        private decimal GetScheduledTotalMinutes( DateTime theDay)
        {
            bool officeIsOpen = true;
            decimal totalMinutes = 0;

            PracticeScheduleException practiceException = PracticeScheduleException.GetPracticeScheduleException(
            theDay, m_databaseData.PracticeScheduleExceptionList);

            if (practiceException != null)
            {
                // Only the Closed flag closes the office. A practice exception with any other flag
                // leaves it open and can still supply its minutes below.
                officeIsOpen = (practiceException.Closed_flag != (int)EClosedFlag.Closed);
            }

            if (officeIsOpen)
            {
                ProviderScheduleException providerException 
                    = ProviderScheduleException.GetProviderScheduleException(
                        theDay,  _providerScheduleExceptionList);

                if (providerException != null)
                {
                    totalMinutes = providerException.TotalMinutes();
                    providerException = ProviderScheduleException.GetProviderScheduleException(
                        theDay.AddDays(-1), _providerScheduleExceptionList);
                }
                else if (practiceException != null)
                {
                    // The practice exception's minutes apply only when the provider's default
                    // schedule has time that day. A provider with no default minutes that day gets
                    // 0, even when the exception lists hours.
                    if (_providerDefaultSchedule != null && _providerDefaultSchedule.TotalMinutes(theDay) > 0)
                        totalMinutes = practiceException.TotalMinutes();
                    else totalMinutes = 0;
                }
                else if (_providerDefaultSchedule != null)
                {
                    totalMinutes = _providerDefaultSchedule.TotalMinutes(theDay);
                }
            }
            return totalMinutes;
        }

        /// <summary>
        /// Fallback chain on first access: the provider's first default record, then the practice
        /// default, then a newly built record. The result is cached in m_defaultSchedule.
        /// </summary>
        public RscUseRecord DefaultSchedule
        {
            get
            {
                if (m_defaultSchedule == null)
                {
                    if (m_defaultScheduleCollection != null && m_defaultScheduleCollection.Count > 0)
                        m_defaultSchedule = m_defaultScheduleCollection[0];
                    else if (m_databaseData.m_PracticeSchedule.PracticeDefaultSchedule != null)
                        m_defaultSchedule = m_databaseData.m_PracticeSchedule.PracticeDefaultSchedule;
                    else
                    {
                        // Used when neither a provider default nor a practice default exists.
                        // SetupNewDefaultPracticeSchedule prepares this new record.
                        m_defaultSchedule = new RscUseRecord();
                        m_defaultSchedule.SetupNewDefaultPracticeSchedule();
                    }
                }

                return m_defaultSchedule;
            }
        }

        /// <summary>
        /// Two modes. With IncludeDoubleScheduledTime, raw appointment lengths are summed, so two
        /// overlapping 30-minute appointments count as 60. Otherwise each day's appointments are
        /// merged into the 5-minute bitmap, so the same pair counts as 30.
        /// </summary>
        private void FillScheduledTime()
        {
            DateTime lastDate = DateTime.MinValue;
            foreach(ApptRecord apptRec in m_databaseData.m_appointmentRecords)
            {
                if (apptRec.ProviderId == this.m_providerID)
                {
                    if (m_databaseData.m_filterOptions.IncludeDoubleScheduledTime)
                    {
                        if (apptRec.Date == m_databaseData.m_priorDate)
                            prevDayProviderScheduledTime += apptRec.AppointLen;

                        if (apptRec.Date == m_databaseData.m_huddleDate)
                            todayProviderScheduledTime += apptRec.AppointLen;

                        if (apptRec.Date >= m_databaseData.m_firstDayOfThisMonth && apptRec.Date <= m_databaseData.m_huddleDate)
                            MTD_ProviderScheduledTime += apptRec.AppointLen;

                        if (apptRec.Date > m_databaseData.m_huddleDate && apptRec.Date < m_databaseData.m_firstDayOfNextMonth)
                            scheduledProviderScheduledTime += apptRec.AppointLen;
                    }
                    else
                    {
                        // The first appointment for this provider starts the first day.
                        if (lastDate == DateTime.MinValue)
                        {
                            lastDate = apptRec.Date;
                            clearTmpTimeBlock();
                        }
                        // A later date flushes the finished day into the totals before the bitmap
                        // is reset. Records must arrive in ascending date order: a record dated
                        // earlier than lastDate is merged into the current day's blocks instead.
                        if (lastDate < apptRec.Date)
                        {
                            ApplyTimeBlockToSchedule(lastDate);
                            lastDate = apptRec.Date;
                            clearTmpTimeBlock();
                        }

                        AddToTimeBlock(apptRec);
                    }
                }
            }

            // Flushes the last day, which the loop never flushes itself. It is skipped when no
            // appointment belonged to this provider.
            if (m_databaseData.m_filterOptions.IncludeDoubleScheduledTime == false
                && lastDate != DateTime.MinValue)
            {
                ApplyTimeBlockToSchedule(lastDate);
            }


        }

        /// <summary>
        /// Uses the same windows as AddDayToProduction. The upper bound for the rest of the month
        /// is written as before the first of next month.
        /// </summary>
        private void ApplyTimeBlockToSchedule(DateTime apptDate)
        {
            decimal timeScheduled = GetScheduledTime();
            if (apptDate == m_databaseData.m_priorDate)
                prevDayProviderScheduledTime += timeScheduled;

            if (apptDate == m_databaseData.m_huddleDate)
                todayProviderScheduledTime += timeScheduled;

            if (apptDate >= m_databaseData.m_firstDayOfThisMonth && apptDate <= m_databaseData.m_huddleDate)
                MTD_ProviderScheduledTime += timeScheduled;

            if (apptDate > m_databaseData.m_huddleDate && apptDate < m_databaseData.m_firstDayOfNextMonth)
                scheduledProviderScheduledTime += timeScheduled;
        }

        /// <summary>
        /// Each marked block counts 5 minutes; for example, 9 marked blocks give 45.
        /// </summary>
        private decimal GetScheduledTime()
        {
            decimal numMinutes = 0;
            for (int i = 0; i < m_tmpDay5MinuteTimeBlock.Length; i++)
            {
                if (m_tmpDay5MinuteTimeBlock[i])
                    numMinutes += 5;
            }
            return numMinutes;
        } 

        private void AddToTimeBlock(ApptRecord apptRec)
        {
            // Integer division truncates. A 9:10 start is 550 minutes, which is block 110. A
            // 30-minute length is 6 blocks, so blocks 110 to 115 are marked; a 32-minute length
            // also gives 6 blocks. Blocks past 287 are not written, and blocks already set stay
            // set.
            int blockLen = apptRec.AppointLen / 5;
            int firstBlock = (int)apptRec.Time.TotalMinutes / 5;
            int lastBlock = firstBlock + blockLen;
            for (int i = firstBlock; i < lastBlock && i < m_tmpDay5MinuteTimeBlock.Length; i++)
            {
                m_tmpDay5MinuteTimeBlock[i] = true;
            }
        }

        private void clearTmpTimeBlock()
        {
            for (int i = 0; i < m_tmpDay5MinuteTimeBlock.Length; i++)
                m_tmpDay5MinuteTimeBlock[i] = false;
        }



        /// <summary>
        /// Reads byte2 as a high byte limited to 0 or 1: (30,0) gives 30 and (30,1) gives 286. Any
        /// byte2 above 1 gives 0.
        /// </summary>
        private int GetMinuteInterval(byte byte1, byte byte2)
        {
            int returnValue = 0;
            if (byte2 <= 1)
            {
                if (byte2 == 1)
                    returnValue += 256;
                returnValue += byte1;
            }
            return returnValue;
        }

        /// <summary>
        /// Sums three end-minus-start differences, for the byte pairs at 0-1, 2-3 and 4-5. The cast
        /// turns the sum into decimal before dividing by 12, so a sum of 65 gives about 5.4167
        /// rather than 5.
        /// </summary>
        private decimal GetTimeScheduled(byte[] dayStartSchedule, byte[] dayEndSchedule)
        {
            decimal totalScheduledHours =
                (decimal)(GetMinuteInterval(dayEndSchedule[0], dayEndSchedule[1]) -
                GetMinuteInterval(dayStartSchedule[0], dayStartSchedule[1]) +
                GetMinuteInterval(dayEndSchedule[2], dayEndSchedule[3]) -
                GetMinuteInterval(dayStartSchedule[2], dayStartSchedule[3]) +
                GetMinuteInterval(dayEndSchedule[4], dayEndSchedule[5]) -
                GetMinuteInterval(dayStartSchedule[4], dayStartSchedule[5])) / 12;

            return totalScheduledHours;
        }
 

	}
}
