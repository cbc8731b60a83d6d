/*
 * Loads a practice's schedule once in the constructor: one default record plus the per-day records
 * starting from a given week date. FindProviderRscUseRec returns the record whose date matches,
 * otherwise the default. IsPracticeHoliday always consults the default record only.
 */
using System;
using Rallato.PORep;
using Rallato.PORep.Production;
using Rallato.Persist;
using Rallato.Common;

namespace RptPracticeDiagnostic
{
	public class PracticeSchedule
	{
        // private Fields
		private RscUseRecord					    m_practiceDefaultSchedule;
		private EntityCollection<RscUseRecord>	    m_practiceSchedule;
        private DateTime                            m_earliestWeekDate;
        
        public PracticeSchedule(DateTime earliestWeekDate)
		{
            m_earliestWeekDate = earliestWeekDate;
            DateTime enddate = DateTime.MinValue;

            // default schedule
            EntityCollection<RscUseRecord> defaultRscUse = RscUseRecord.GetDefaultByRscId("-PR-", enddate);

            // get provider visits starting at the earliest week date
            m_practiceSchedule = RscUseRecord.GetPatByStatusAndVisit("-PR-", m_earliestWeekDate);

            // default schedule
            if (defaultRscUse != null && defaultRscUse.Count > 0)
            {
                // When several defaults come back, only the first is used.
                m_practiceDefaultSchedule = defaultRscUse[0];
            }
            else
            {
                // With no stored default, one is built in memory so the default field is never
                // null.
                m_practiceDefaultSchedule = new RscUseRecord();
                m_practiceDefaultSchedule.SetupDefaultPracticeSchedule();
            }
        }

        public bool IsPracticeHoliday(DateTime day)
		{
            return m_practiceDefaultSchedule.IsPracticeHoliday(day);
		}

        public RscUseRecord PracticeDefaultSchedule
        {
            get { return m_practiceDefaultSchedule; }
        }

		public RscUseRecord FindProviderRscUseRec(DateTime day)
		{
			int i = 0, index = 0;
			bool found = false;
            // Stops at the first match; because i is incremented once more before the condition
            // fails, the match position is saved in index. Example: a match at position 2 leaves
            // index 2 and i 3.
            for (i = 0; i < m_practiceSchedule.Count && !found; i++)
            {
                // Uses ==, so the argument must equal the stored Date exactly.
                if (m_practiceSchedule[i].Date == day)
                {
                    found = true;
                    index = i;
                }
            }

			if (found)
            {
                return m_practiceSchedule[index];
            }
			
            // Also returned when the loaded list is empty.
            return m_practiceDefaultSchedule;
		}
	}
}
