using System;
using Rallato.Common.RecurringTasks;
using System.Collections.Generic;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// Holds recurring-schedule settings. A new instance starts as a daily pattern that repeats
    /// every single iteration, with no weekdays chosen, no ordinal offset, and January as the
    /// ordinal month.
    /// </summary>
    class RecurranceData : IRecurrencePatternData
    {
        #region Constructor
        internal RecurranceData()
        {
            RecurrencePattern = ERecurrancePattern.DailyNDays;
            OccursEveryNItterations = 1;
            // Starts as an empty list rather than null, so callers can add weekdays straight away.
            WeekArray = new List<DayOfWeek>();
            RelativeOrdinalOffset = EOrdinalOffset.Undefined;
            OrdinalMonth = EMonthOrdinal.January;
        }
        #endregion        

        #region IReccurancePatternData        
        public ERecurrancePattern RecurrencePattern
        {
            get;
            set;
        }        
        public int OccursEveryNItterations
        {
            get;
            set;
        }        
        public List<DayOfWeek> WeekArray
        {
            get;
            set;
        }        
        /// <summary>
        /// This property is not set in the constructor, so it starts at zero.
        /// </summary>
        public int SecondaryInteration
        {
            get;
            set;
        }        
        public EOrdinalOffset RelativeOrdinalOffset
        {
            get;
            set;
        }        
        public EMonthOrdinal OrdinalMonth
        {
            get;
            set;
        }
        #endregion
    }
}
