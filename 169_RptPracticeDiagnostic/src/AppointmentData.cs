/*
 * Loads the appointment records dated between two dates, sorts them, and loads the broken
 * appointment records for the same range. One pass over the regular records then sums appointment
 * lengths into previous-month, current-month and year-to-date totals, which the read-only
 * properties expose.
 */
using Rallato.PORep.Production;
using Rallato.Persist;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Simple object model to abstract raw data for use in creating reports.
    /// </summary>
    public class AppointmentData
    {
        /// <summary>
        /// Only this collection feeds the three totals; broken records are loaded but never summed.
        /// </summary>
        private EntityCollection<ApptRecord> m_appointmentRecords;
        private EntityCollection<ApptRecord> m_brokenApptRecords;
        private decimal m_MTD_prevTotalScheduledTime;
        private decimal m_MTD_totalScheduledTime;
        private decimal m_YTD_totalScheduledTime;
        private System.DateTime m_beginingOfYear;
        private System.DateTime m_previousMonth;

        public AppointmentData(System.DateTime beginDate, System.DateTime reportDate, System.DateTime beginingOfYear, System.DateTime previousMonth)
        {
            m_appointmentRecords = ApptRecord.BetweenDates(beginDate, reportDate);
            m_appointmentRecords.Sort();
            m_brokenApptRecords = ApptRecord.BetweenBrokenDates(beginDate, reportDate);
            m_beginingOfYear = beginingOfYear;
            m_previousMonth = previousMonth;
            m_MTD_prevTotalScheduledTime = 0;
            m_MTD_totalScheduledTime = 0;
            m_YTD_totalScheduledTime = 0;
            // Runs last because FillTotals reads the year start and previous month set above and
            // adds onto the totals zeroed just before.
            FillTotals();
        }

        private void FillTotals()
        {
            // A record can count toward more than one total. With the previous month in March and
            // the year start before it, a March record adds to the previous-month and year-to-date
            // totals, and an April record adds to the current-month and year-to-date totals. Any
            // later record outside March counts as current month, not just the following month.
            foreach (ApptRecord apptRecord in m_appointmentRecords)
            {
                // Set total scheduled time for the previous month.
                if (apptRecord.Date.Month == m_previousMonth.Month)
                    if (apptRecord.Date.Year == m_previousMonth.Year)
                        m_MTD_prevTotalScheduledTime += apptRecord.AppointLen;
                // Set total scheduled time for the current month.
                if (apptRecord.Date > m_previousMonth)
                    if (apptRecord.Date.Month != m_previousMonth.Month)
                        m_MTD_totalScheduledTime += apptRecord.AppointLen;
                // Set total scheduled time since the beginning of the year.
                if (apptRecord.Date >= m_beginingOfYear)
                    m_YTD_totalScheduledTime += apptRecord.AppointLen;
            }
        }

        /// <summary>
        /// Returns the sorted collection loaded by the constructor.
        /// </summary>
        public EntityCollection<ApptRecord> GetAppointmentRecords()
        {
            return m_appointmentRecords;
        }

        public EntityCollection<ApptRecord> BrokenApptRecords
        {
            get { return m_brokenApptRecords; }
        }

        public System.DateTime BeginingOfYear
        {
            get { return m_beginingOfYear; }
        }

        public System.DateTime PreviousMonth
        {
            get { return m_previousMonth; }
        }

        /// <summary>
        /// The totals are fixed once the constructor finishes.
        /// </summary>
        public decimal MTD_prevTotalScheduledTime
        {
            get { return m_MTD_prevTotalScheduledTime; }
        }

        public decimal MTD_totalScheduledTime
        {
            get { return m_MTD_totalScheduledTime; }
        }

        public decimal YTD_totalScheduledTime
        {
            get { return m_YTD_totalScheduledTime; }
        }
    }
}
