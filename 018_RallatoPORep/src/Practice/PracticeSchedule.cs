/*
 * Holds a practice's standard weekly hours as three start/end time pairs for each day of the week,
 * filled from database columns through ColumnMapping. GetDefaultPracticeSchedule loads the
 * schedule from a stored procedure, or builds a weekday fallback when no row comes back.
 * PracticeOpenOnDay takes the six times for a date's weekday and passes them to TimespanIsOpen,
 * which decides open or closed from those times alone. Dated exceptions live in
 * PracticeScheduleException and are not consulted by anything here.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
namespace Rallato.PORep.Practice
{
    /// <summary>
    /// Practice schedule has default hours for the week followed by specified hours
    /// within the schedule exceptions
    /// </summary>
    public class PracticeSchedule
    {
        /// <summary>
        /// Leaves every time at TimeSpan.Zero, so a schedule built this way and never filled
        /// reports every day as closed.
        /// </summary>
        public PracticeSchedule() { }

        #region Properties
        /// <summary>
        /// Filled from the practice_name column; the fallback schedule sets it to an empty string.
        /// </summary>
        [ColumnMapping("practice_name")]
        public string Practice_name { get; set; }

        /// <summary>
        /// Each day has three start/end pairs; a 00:00–00:00 pair passes the order check in
        /// TimespanIsOpen, so it acts as an empty slot.
        /// </summary>
        [ColumnMapping("sunday_start_time1")]
        public TimeSpan Sunday_start_time1 { get; set; }

        [ColumnMapping("sunday_end_time1")]
        public TimeSpan Sunday_end_time1 { get; set; }

        [ColumnMapping("sunday_start_time2")]
        public TimeSpan Sunday_start_time2 { get; set; }

        [ColumnMapping("sunday_end_time2")]
        public TimeSpan Sunday_end_time2 { get; set; }

        [ColumnMapping("sunday_start_time3")]
        public TimeSpan Sunday_start_time3 { get; set; }

        [ColumnMapping("sunday_end_time3")]
        public TimeSpan Sunday_end_time3 { get; set; }

        [ColumnMapping("monday_start_time1")]
        public TimeSpan Monday_start_time1 { get; set; }

        [ColumnMapping("monday_end_time1")]
        public TimeSpan Monday_end_time1 { get; set; }

        [ColumnMapping("monday_start_time2")]
        public TimeSpan Monday_start_time2 { get; set; }

        [ColumnMapping("monday_end_time2")]
        public TimeSpan Monday_end_time2 { get; set; }

        [ColumnMapping("monday_start_time3")]
        public TimeSpan Monday_start_time3 { get; set; }

        [ColumnMapping("monday_end_time3")]
        public TimeSpan Monday_end_time3 { get; set; }

        [ColumnMapping("tuesday_start_time1")]
        public TimeSpan Tuesday_start_time1 { get; set; }

        [ColumnMapping("tuesday_end_time1")]
        public TimeSpan Tuesday_end_time1 { get; set; }

        [ColumnMapping("tuesday_start_time2")]
        public TimeSpan Tuesday_start_time2 { get; set; }

        [ColumnMapping("tuesday_end_time2")]
        public TimeSpan Tuesday_end_time2 { get; set; }

        [ColumnMapping("tuesday_start_time3")]
        public TimeSpan Tuesday_start_time3 { get; set; }

        [ColumnMapping("tuesday_end_time3")]
        public TimeSpan Tuesday_end_time3 { get; set; }

        [ColumnMapping("wednesday_start_time1")]
        public TimeSpan Wednesday_start_time1 { get; set; }

        [ColumnMapping("wednesday_end_time1")]
        public TimeSpan Wednesday_end_time1 { get; set; }

        [ColumnMapping("wednesday_start_time2")]
        public TimeSpan Wednesday_start_time2 { get; set; }

        [ColumnMapping("wednesday_end_time2")]
        public TimeSpan Wednesday_end_time2 { get; set; }

        [ColumnMapping("wednesday_start_time3")]
        public TimeSpan Wednesday_start_time3 { get; set; }

        [ColumnMapping("wednesday_end_time3")]
        public TimeSpan Wednesday_end_time3 { get; set; }

        [ColumnMapping("thursday_start_time1")]
        public TimeSpan Thursday_start_time1 { get; set; }

        [ColumnMapping("thursday_end_time1")]
        public TimeSpan Thursday_end_time1 { get; set; }

        [ColumnMapping("thursday_start_time2")]
        public TimeSpan Thursday_start_time2 { get; set; }

        [ColumnMapping("thursday_end_time2")]
        public TimeSpan Thursday_end_time2 { get; set; }

        [ColumnMapping("thursday_start_time3")]
        public TimeSpan Thursday_start_time3 { get; set; }

        [ColumnMapping("thursday_end_time3")]
        public TimeSpan Thursday_end_time3 { get; set; }

        [ColumnMapping("friday_start_time1")]
        public TimeSpan Friday_start_time1 { get; set; }

        [ColumnMapping("friday_end_time1")]
        public TimeSpan Friday_end_time1 { get; set; }

        [ColumnMapping("friday_start_time2")]
        public TimeSpan Friday_start_time2 { get; set; }

        [ColumnMapping("friday_end_time2")]
        public TimeSpan Friday_end_time2 { get; set; }

        [ColumnMapping("friday_start_time3")]
        public TimeSpan Friday_start_time3 { get; set; }

        [ColumnMapping("friday_end_time3")]
        public TimeSpan Friday_end_time3 { get; set; }

        [ColumnMapping("saturday_start_time1")]
        public TimeSpan Saturday_start_time1 { get; set; }

        [ColumnMapping("saturday_end_time1")]
        public TimeSpan Saturday_end_time1 { get; set; }

        [ColumnMapping("saturday_start_time2")]
        public TimeSpan Saturday_start_time2 { get; set; }

        [ColumnMapping("saturday_end_time2")]
        public TimeSpan Saturday_end_time2 { get; set; }

        [ColumnMapping("saturday_start_time3")]
        public TimeSpan Saturday_start_time3 { get; set; }

        [ColumnMapping("saturday_end_time3")]
        public TimeSpan Saturday_end_time3 { get; set; }
        #endregion

        #region Gets
        /// <summary>
        /// Uses only theDay.DayOfWeek, so the time of day and the calendar date make no difference:
        /// any Monday gives the result of TimespanIsOpen on the three Monday pairs.
        /// </summary>
        public bool PracticeOpenOnDay( DateTime theDay )
        {
            bool isOpen = false;

            switch ( theDay.DayOfWeek )
            {
                case ( DayOfWeek.Sunday ) :
                    isOpen = TimespanIsOpen( this.Sunday_start_time1, this.Sunday_end_time1, this.Sunday_start_time2, this.Sunday_end_time2,
                        this.Sunday_start_time3, this.Sunday_end_time3 );

                    break;
                case ( DayOfWeek.Monday ) :
                    isOpen = TimespanIsOpen( this.Monday_start_time1, this.Monday_end_time1, this.Monday_start_time2, this.Monday_end_time2,
                        this.Monday_start_time3, this.Monday_end_time3 );

                    break;
                case ( DayOfWeek.Tuesday ) :
                    isOpen = TimespanIsOpen( this.Tuesday_start_time1, this.Tuesday_end_time1, this.Tuesday_start_time2, this.Tuesday_end_time2,
                        this.Tuesday_start_time3, this.Tuesday_end_time3 );

                    break;
                case ( DayOfWeek.Wednesday ) :
                    isOpen = TimespanIsOpen( this.Wednesday_start_time1, this.Wednesday_end_time1, this.Wednesday_start_time2, this.Wednesday_end_time2,
                        this.Wednesday_start_time3, this.Wednesday_end_time3 );

                    break;
                case ( DayOfWeek.Thursday ) :
                    isOpen = TimespanIsOpen( this.Thursday_start_time1, this.Thursday_end_time1, this.Thursday_start_time2, this.Thursday_end_time2,
                        this.Thursday_start_time3, this.Thursday_end_time3 );

                    break;
                case ( DayOfWeek.Friday ) :
                    isOpen = TimespanIsOpen( this.Friday_start_time1, this.Friday_end_time1, this.Friday_start_time2, this.Friday_end_time2,
                        this.Friday_start_time3, this.Friday_end_time3 );

                    break;
                case ( DayOfWeek.Saturday ) :
                    isOpen = TimespanIsOpen( this.Saturday_start_time1, this.Saturday_end_time1, this.Saturday_start_time2, this.Saturday_end_time2,
                        this.Saturday_start_time3, this.Saturday_end_time3 );

                    break;
            }

            return isOpen;
        }
        #endregion


        /// <summary>
        /// Returns false when any pair ends before it starts, false when all six times are zero in
        /// hours and minutes, and true otherwise. For the fallback Monday (08:00–12:00,
        /// 13:00–17:00, 00:00–00:00) no pair is reversed and not all are zero, so the day is open;
        /// the fallback Sunday, all zero, is closed. The zero test reads only Hours and Minutes, so
        /// seconds and whole days are ignored there.
        /// </summary>
        public bool TimespanIsOpen( TimeSpan startTime1, TimeSpan endTime1, TimeSpan startTime2, TimeSpan endTime2, TimeSpan startTime3, TimeSpan endTime3 )
        {
            bool isOpen;

            // One reversed pair closes the whole day even if the other pairs are valid, e.g.
            // 13:00–12:00 in slot two makes the result false; equal start and end pass this test.
            if ( endTime1.TotalMinutes < startTime1.TotalMinutes ||
                endTime2.TotalMinutes < startTime2.TotalMinutes ||
                endTime3.TotalMinutes < startTime3.TotalMinutes )

                isOpen = false;

            else if ( startTime1.Minutes == 0 && endTime1.Minutes == 0 &&
                startTime2.Minutes == 0 && endTime2.Minutes == 0 &&
                startTime3.Minutes == 0 && endTime3.Minutes == 0 &&
                startTime1.Hours == 0 && endTime1.Hours == 0 &&
                startTime2.Hours == 0 && endTime2.Hours == 0 &&
                startTime3.Hours == 0 && endTime3.Hours == 0 )
                isOpen = false;

            else
                isOpen = true;

            // Only whether the day has some hours is reported; the current time is never compared
            // against the pairs.
            return isOpen;
        }
        /// <summary>
        /// Returns the schedule row from admin.sp_getPracticeSchedule, or the hard-coded fallback
        /// when the query returns no rows.
        /// </summary>
        public static PracticeSchedule GetDefaultPracticeSchedule( IConnection con )
        {
            PracticeSchedule ps = null;
            // A null con makes this method open and own its own connection; otherwise the caller's
            // connection is used.
            IConnection cn = con == null ? Manager.GetNewConnection() : con;
            // The stored procedure takes no parameters, and each result row is mapped into a
            // PracticeSchedule by its ColumnMapping attributes.
            List<PracticeSchedule> psCol = cn.ExecuteSQLQuerySelect<PracticeSchedule>( "call admin.sp_getPracticeSchedule( )" );

            // Only a connection opened here is closed and disposed; a connection passed in stays
            // open for the caller.
            if ( con == null )
            {
                cn.Close();
                cn.Dispose();
            }

            // When several rows come back, only the first is used.
            if ( psCol.Count > 0 )
            {
                return psCol[0];
            }

            // need to make a fake one to calm the logic
            ps = new PracticeSchedule();
            // The fallback leaves Sunday and Saturday all zero, so PracticeOpenOnDay reports them
            // closed.
            ps.Practice_name = string.Empty;
            ps.Sunday_end_time1 = new TimeSpan( 0, 0, 0 );
            ps.Sunday_end_time2 = new TimeSpan( 0, 0, 0 );
            ps.Sunday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Sunday_start_time1 = new TimeSpan( 0, 0, 0 );
            ps.Sunday_start_time2 = new TimeSpan( 0, 0, 0 );
            ps.Sunday_start_time3 = new TimeSpan( 0, 0, 0 );
            // Monday to Friday get 08:00–12:00 and 13:00–17:00 with an empty third pair, which
            // TimespanIsOpen reports as open.
            ps.Monday_end_time1 = new TimeSpan( 12, 0, 0 );
            ps.Monday_end_time2 = new TimeSpan( 17, 0, 0 );
            ps.Monday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Monday_start_time1 = new TimeSpan( 8, 0, 0 );
            ps.Monday_start_time2 = new TimeSpan( 13, 0, 0 );
            ps.Monday_start_time3 = new TimeSpan( 0, 0, 0 );
            ps.Tuesday_end_time1 = new TimeSpan( 12, 0, 0 );
            ps.Tuesday_end_time2 = new TimeSpan( 17, 0, 0 );
            ps.Tuesday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Tuesday_start_time1 = new TimeSpan( 8, 0, 0 );
            ps.Tuesday_start_time2 = new TimeSpan( 13, 0, 0 );
            ps.Tuesday_start_time3 = new TimeSpan( 0, 0, 0 );
            ps.Wednesday_end_time1 = new TimeSpan( 12, 0, 0 );
            ps.Wednesday_end_time2 = new TimeSpan( 17, 0, 0 );
            ps.Wednesday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Wednesday_start_time1 = new TimeSpan( 8, 0, 0 );
            ps.Wednesday_start_time2 = new TimeSpan( 13, 0, 0 );
            ps.Wednesday_start_time3 = new TimeSpan( 0, 0, 0 );
            ps.Thursday_end_time1 = new TimeSpan( 12, 0, 0 );
            ps.Thursday_end_time2 = new TimeSpan( 17, 0, 0 );
            ps.Thursday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Thursday_start_time1 = new TimeSpan( 8, 0, 0 );
            ps.Thursday_start_time2 = new TimeSpan( 13, 0, 0 );
            ps.Thursday_start_time3 = new TimeSpan( 0, 0, 0 );
            ps.Friday_end_time1 = new TimeSpan( 12, 0, 0 );
            ps.Friday_end_time2 = new TimeSpan( 17, 0, 0 );
            ps.Friday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Friday_start_time1 = new TimeSpan( 8, 0, 0 );
            ps.Friday_start_time2 = new TimeSpan( 13, 0, 0 );
            ps.Friday_start_time3 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_end_time1 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_end_time2 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_end_time3 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_start_time1 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_start_time2 = new TimeSpan( 0, 0, 0 );
            ps.Saturday_start_time3 = new TimeSpan( 0, 0, 0 );
            return ps;
        }
    }
}
