/*
 * Represents a dated override of the weekly schedule: a closed flag and up to three start/end time
 * pairs for one date, mapped from database columns. GetPracticeScheduleExceptions loads every
 * exception for a date range, GetPracticeScheduleException then looks up one date in that loaded
 * collection without another query, and TotalMinutes sums the open time of the pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Core;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Practice
{
    public class PracticeScheduleException
    {
        public PracticeScheduleException() { }

        #region "Properties"
        [ColumnMapping ("practice_name")]
        public string Practice_name { get; set; }

        [ColumnMapping ("sched_exception_date")]
        public DateTime Sched_exception_date { get; set; }

        [ColumnMapping ("closed_flag")]
        public byte Closed_flag { get; set; }

        [ColumnMapping ("start_time1")]
        public TimeSpan Start_time1 { get; set; }

        [ColumnMapping ("end_time1")]
        public TimeSpan End_time1 { get; set; }

        [ColumnMapping ("start_time2")]
        public TimeSpan Start_time2 { get; set; }

        [ColumnMapping ("end_time2")]
        public TimeSpan End_time2 { get; set; }

        [ColumnMapping ("start_time3")]
        public TimeSpan Start_time3 { get; set; }

        [ColumnMapping ("end_time3")]
        public TimeSpan End_time3 { get; set; }
        #endregion


        /// <summary>
        /// Calls admin.sp_getpracticeschedexceptions with startDate and endDate bound in that order
        /// to its two positional parameters.
        /// </summary>
        public static EntityCollection<PracticeScheduleException> GetPracticeScheduleExceptions( Connection con,
            DateTime startDate, DateTime endDate )
        {
            // As in PracticeSchedule, a null con means a connection is opened here and closed and
            // disposed after the query.
            Connection cn = con == null ? Manager.GetNewConnection() : con;

            // Starting from an empty collection means a query with no rows still returns a
            // collection rather than null.
            var psCol = EntityCollection<PracticeScheduleException>.EmptyCollection();

            psCol.AddRange( cn.ExecuteSQLQuerySelect<PracticeScheduleException>( "call admin.sp_getpracticeschedexceptions(?, ?)",
                new SPParamTuple( "@startDate", startDate ),
                new SPParamTuple( "@endDate", endDate ) ) );

            if ( con == null )
            {
                cn.Close();
                cn.Dispose();
            }

            return psCol;
        }

        /// <summary>
        /// Matches on year, month and day only, so the time part of either date is ignored; the
        /// first match wins, and null comes back when the collection is null, empty or has no row
        /// for that date.
        /// </summary>
        public static PracticeScheduleException GetPracticeScheduleException( DateTime theDate, EntityCollection<PracticeScheduleException> recordCollection )
        {
            PracticeScheduleException pse = null;

            if ( recordCollection != null && recordCollection.Any() )
            {
                foreach ( var ps in recordCollection )
                {
                    if ( ps.Sched_exception_date.Year == theDate.Year &&
                        ps.Sched_exception_date.Month == theDate.Month &&
                        ps.Sched_exception_date.Day == theDate.Day )
                    {
                        pse = ps;
                        break;
                    }
                }
            }
            return pse;
        }

        /// <summary>
        /// Converts each time to Hours*60+Minutes, ignoring seconds and days, and adds end minus
        /// start for all three pairs. Example: 08:00–12:00, 13:00–17:00 and 00:00–00:00 give
        /// 240+240+0 = 480. Closed_flag is not read.
        /// </summary>
        public decimal TotalMinutes()
        {
            decimal total = 0;
            int startHours = 0;
            int endHours = 0;

            startHours = this.Start_time1.Minutes;
            startHours += this.Start_time1.Hours * 60;
            endHours = this.End_time1.Minutes;
            endHours += this.End_time1.Hours * 60;

            // A pair whose end is before its start adds a negative amount and lowers the total.
            total += endHours - startHours;

            startHours = this.Start_time2.Minutes;
            startHours += this.Start_time2.Hours * 60;
            endHours = this.End_time2.Minutes;
            endHours += this.End_time2.Hours * 60;

            total += endHours - startHours;

            startHours = this.Start_time3.Minutes;
            startHours += this.Start_time3.Hours * 60;
            endHours = this.End_time3.Minutes;
            endHours += this.End_time3.Hours * 60;

            total += endHours - startHours;

            return total;
        }
    }
}
