/*
 * Stores a named schedule row and computes its run dates. The schedule rules live in the nested
 * RecurrancePatternData, which is serialized to XML into the Rpatterndata column on Insert and
 * Update and lazily rebuilt through PatternData. Insert sets NextRunDate from
 * CalculateInitalRunDate using the server's date and places the row after the highest existing
 * display index. Update recomputes NextRunDate only when the serialized pattern text changes.
 * CalculateNextRunDate moves forward from the stored NextRunDate to the first pattern date on or
 * after a given day, GetQueueIdsInDateRange chains those calls across a range, and deletion is
 * refused while tasks still point at the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common.RecurringTasks;
using System.Text;
using Rallato.Persist.Core;
using System.Xml;
using Rallato.PORep.RecurringTask;
namespace Rallato.PORep.RecurringTask
{
    /// <summary>
    /// Filter names must match the constants below. PendingQueues matches rows due at or before the
    /// bound time, and GetQueueByDescription matches one exact description.
    /// </summary>
    [TableMapping("rtaskqueue")]
    [DefineFilter("PendingQueues", "Nextrundate <= ?", "@Nextrundate")]
    [DefineFilter("GetQueueByDescription", "Description = ?", "@description")]
    public class RecurringTaskQueueRecord : Persistent
    {
        private const string GETPENDINGQUEUES = "PendingQueues";
        private const string GETBYNAME = "GetQueueByDescription";


        private Int32 _queId;
        private string _description;
        private DateTime _nextrundate;

        private string _rpatterndata;
        private double _displayIndex;


        /// <summary>
        /// Cached pattern object, null until PatternData is first read or set. Once it is loaded,
        /// it rather than the string column is what Insert and Update serialize.
        /// </summary>
        private RecurrancePatternData _data;

        [XmlRoot("PatternData")]
        public class RecurrancePatternData : IRecurrencePatternData
        {
            /// <summary>
            /// These defaults also apply after a failed Reconstitute, and XmlSerializer keeps them
            /// for any element missing from the stored XML. The default is every 1 day, no
            /// weekdays, an undefined ordinal and an uninitialized month.
            /// </summary>
            public RecurrancePatternData()
            {
                this.RecurrencePattern = ERecurrancePattern.DailyNDays;
                this.OccursEveryNItterations = 1;
                this.WeekArray = new List<DayOfWeek>();
                this.RelativeOrdinalOffset = EOrdinalOffset.Undefined;
                this.OrdinalMonth = EMonthOrdinal.Uninitialized;
            }

            public ERecurrancePattern RecurrencePattern
            {
                get;
                set;
            }

            /// <summary>
            /// Step size of the catch-up loops: days for DailyNDays, months for the monthly
            /// patterns, weeks (times 7 days) for Weekly, and years for the yearly patterns.
            /// DailyWeekdays ignores it. The loops only end when it is positive.
            /// </summary>
            public Int32 OccursEveryNItterations
            {
                get;
                set;
            }

            /// <summary>
            /// Selected weekdays. The calculation entry points sort the list in place, Sunday
            /// first, so element 0 is the earliest and the last element is the latest day of a
            /// Sunday-to-Saturday week. The relative patterns use only element 0.
            /// </summary>
            public List<DayOfWeek> WeekArray
            {
                get;
                set;
            }

            /// <summary>
            /// Day of the month for MonthlySpecificDay and YearlySpecificDate.
            /// </summary>
            public Int32 SecondaryInteration
            {
                get;
                set;
            }

            /// <summary>
            /// Chooses which occurrence of WeekArray[0] within a month the relative patterns use:
            /// first, second, third or fourth.
            /// </summary>
            public EOrdinalOffset RelativeOrdinalOffset
            {
                get;
                set;
            }

            /// <summary>
            /// Cast to int and used as the month number by both yearly patterns.
            /// </summary>
            public EMonthOrdinal OrdinalMonth
            {
                get;
                set;
            }

            /// <summary>
            /// Null is treated as an empty string, which fails to deserialize. On any failure the
            /// error goes to the console and a default-constructed pattern is returned, so callers
            /// never get null.
            /// </summary>
            internal static RecurrancePatternData Reconstitute(string serializeData)
            {
                RecurrancePatternData reformedData = new RecurrancePatternData();
                try
                {
                    using (MemoryStream serializationStream = new MemoryStream(Encoding.ASCII.GetBytes(serializeData ?? String.Empty)))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(RecurrancePatternData));
                        reformedData = (RecurrancePatternData)xs.Deserialize(serializationStream);
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error de-serializing Recurring task record : " + ex.Message);
                }
                return reformedData;
            }

            /// <summary>
            /// Produces the XML text stored in Rpatterndata, and returns an empty string if
            /// serialization throws. Update compares this text with the stored text to detect a
            /// changed pattern, so equal patterns must serialize to identical strings.
            /// </summary>
            internal string SerializeRelativeDateOffset()
            {
                string localValue = string.Empty;
                try
                {
                    XmlSerializer xs = new XmlSerializer(this.GetType());

                    MemoryStream memoryStream = new MemoryStream();
                    //set encoding
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.ASCII);
                    if (xmlTextWriter.Settings != null)
                    {
                        xmlTextWriter.Settings.OmitXmlDeclaration = true;
                        xmlTextWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                    }
                    //serialize
                    xs.Serialize(xmlTextWriter, this, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                    // Rewinds to the start so the reader returns what was just written; without it
                    // ReadToEnd would start at the end and return nothing.
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    //parse through xml file into string with good encoding
                    StreamReader streamReader = new StreamReader(memoryStream);
                    localValue = streamReader.ReadToEnd();
                    streamReader.Close();
                    xmlTextWriter.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error serializing Recurring task record : " + ex.Message);
                }
                return localValue;
            }

            /// <summary>
            /// Walks one day at a time until the weekday matches, so it takes at most 6 steps and
            /// returns asOfDate itself when it already falls on searchDay.
            /// </summary>
            private DateTime FindDayOfWeek(DateTime asOfDate, DayOfWeek searchDay, Boolean moveForward)
            {
                DateTime newDate = asOfDate;
              
                while (newDate.DayOfWeek != searchDay)
                {
                    if (moveForward)
                        newDate = newDate.AddDays(1);
                    else   
                        newDate = newDate.AddDays(-1);
                }
                return newDate;
            }

            private DateTime FindNextDayOfWeek(DateTime asOfDate, DayOfWeek searchDay)
            {
               return FindDayOfWeek(asOfDate, searchDay, true);
            }

            private DateTime FindPrevDayOfWeek(DateTime asOfDate, DayOfWeek searchDay)
            {
                return FindDayOfWeek(asOfDate, searchDay, false);
            }

            /// <summary>
            /// Starts at the 1st of the given month, finds the first WeekArray[0] weekday, then
            /// adds whole weeks for the ordinal. For example, if the 1st is a Thursday and the
            /// target is Monday, the first Monday is the 5th and Third gives the 19th. WeekArray
            /// must not be empty. An Undefined offset is reported to the console and leaves the
            /// first occurrence.
            /// </summary>
            private DateTime FindNextDayOfWeek_WithOrdinalOffset(int startCalcYear, int startCalcMonth)
            {
                DateTime newDateNext = new DateTime(startCalcYear, startCalcMonth, 1);
                newDateNext = FindNextDayOfWeek(newDateNext, (DayOfWeek)this.WeekArray[0]);
                
                switch (this.RelativeOrdinalOffset)
                {
                    case EOrdinalOffset.Second:
                        newDateNext = newDateNext.AddDays(7);
                        break;
                    case EOrdinalOffset.Third:
                        newDateNext = newDateNext.AddDays(14);
                        break;
                    case EOrdinalOffset.Fourth:
                        newDateNext = newDateNext.AddDays(21);
                        //double check that the resulting date is in the correct CALC month
                        if ( newDateNext.Month != (int)startCalcMonth ) 
                            newDateNext = FindNextDayOfWeek_WithOrdinalOffset(newDateNext.Year, (int)newDateNext.Month);
                        break;
                    case EOrdinalOffset.First:
                        break;
                    default:
                        Console.WriteLine("Undefined Relative offset encountered.");
                        break;
                }

                return newDateNext;
            }

            /// <summary>
            /// Steps by OccursEveryNItterations years from the start year until the date is not
            /// before asOfDate. Each step recomputes the ordinal weekday in OrdinalMonth of the
            /// new year.
            /// </summary>
            private DateTime CalcNextYearRelPattern(DateTime asOfDate, int startCalcYear)
            {
                DateTime newDateNext = FindNextDayOfWeek_WithOrdinalOffset((int)startCalcYear, (int)this.OrdinalMonth);
                while (newDateNext < (DateTime)asOfDate)
                {
                    startCalcYear += this.OccursEveryNItterations;
                    newDateNext = FindNextDayOfWeek_WithOrdinalOffset((int)startCalcYear, (int)this.OrdinalMonth);
                }
                
                return newDateNext;
            }

            /// <summary>
            /// Moves a Saturday forward 2 days and a Sunday forward 1 day, both to the following
            /// Monday. Any weekday is returned as is, so the result depends only on asOfDate and
            /// not on the scheduled date.
            /// </summary>
            private DateTime CalcNextWeekdayPattern(DateTime asOfDate)
            {
                DateTime newDateNext = default(DateTime);
                if (asOfDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    newDateNext = asOfDate.AddDays(2);
                }
                else if (asOfDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    newDateNext = asOfDate.AddDays(1);
                }
                else
                    newDateNext = asOfDate;
                return newDateNext;
            }

            /// <summary>
            /// Starts at the target day in the scheduled month, reduced to that month's length,
            /// then steps N months at a time until it is not before asOfDate. AddMonths can shorten
            /// the day, so each step raises it again. With SecondaryInteration 31 and a 30-day
            /// scheduled month it starts on the 30th, and the next 31-day month moves back up to
            /// the 31st.
            /// </summary>
            private DateTime CalcNextSpecificDayPattern(DateTime asOfDate, DateTime nextScheduledRunDate)
            {
                int daysInMonth = DateTime.DaysInMonth(nextScheduledRunDate.Year, nextScheduledRunDate.Month);
                DateTime newDateNext = new DateTime(nextScheduledRunDate.Year, nextScheduledRunDate.Month, Math.Min(daysInMonth, this.SecondaryInteration));
                while (newDateNext < (DateTime)asOfDate)
                {
                    newDateNext = newDateNext.AddMonths(OccursEveryNItterations);
                    newDateNext = AdjustMonthySpecificDay(newDateNext, SecondaryInteration);
                }
                return newDateNext;
            }

            /// <summary>
            /// Steps from the scheduled date so the N-day rhythm is kept. With N 3, a schedule on
            /// the 1st and asOfDate the 6th, it goes 1 to 4 to 7 and returns the 7th. A scheduled
            /// date equal to asOfDate is returned unchanged.
            /// </summary>
            private DateTime CalcNextNDaysPattern(DateTime asOfDate, DateTime nextScheduledRunDate)
            {
                DateTime newDateNext = (DateTime)nextScheduledRunDate;
                while (newDateNext < asOfDate)
                {
                    newDateNext = newDateNext.AddDays(this.OccursEveryNItterations);
                }
                return newDateNext;
            }

            /// <summary>
            /// True only when newDate falls on or before the last selected weekday and that weekday's
            /// next date is not before asOfDate. WeekArray must be sorted and not empty.
            /// </summary>
            private bool NextRunIsThisWeek(DateTime newDate, DateTime asOfDate)
            {
                bool isThisWeek = false;

                if (newDate.DayOfWeek <= this.WeekArray[this.WeekArray.Count - 1])
                {
                    isThisWeek = FindNextDayOfWeek(newDate, (DayOfWeek)this.WeekArray[this.WeekArray.Count - 1]) >= asOfDate;
                }
                return isThisWeek;
            }

            /// <summary>
            /// Scans the sorted days from newDate's weekday to the end of its Sunday-to-Saturday
            /// week and returns the first date on or after asOfDate. It returns null when none is
            /// left, e.g. with Monday, Wednesday and Friday selected and newDate a Tuesday equal to
            /// asOfDate, it returns Wednesday.
            /// </summary>
            private DateTime? FindNextRunForThisWeek(DateTime newDate, DateTime asOfDate)
            {
                DateTime? nextRunIsAt = null;
                //will hold the next valid date
                if (NextRunIsThisWeek(newDate, asOfDate))
                {
                    foreach (DayOfWeek dow in this.WeekArray)
                    {
                        if (dow >= newDate.DayOfWeek)
                        {
                            DateTime possibleDate = FindNextDayOfWeek(newDate, dow);
                            if (possibleDate >= asOfDate)
                            {
                                return possibleDate;
                            }
                        }
                    }

                }
                return nextRunIsAt;
            }

            /// <summary>
            /// Tries the remaining selected days in the scheduled date's week, then in asOfDate's
            /// week. Failing both, it goes back to the earliest selected day of asOfDate's week.
            /// Then it adds N weeks until the date is not before asOfDate. With only Monday
            /// selected, N 2 and asOfDate a Wednesday, it goes back to that Monday and then forward
            /// 14 days.
            /// </summary>
            private DateTime CalcNextWeeklyPattern(DateTime asOfDate, DateTime nextScheduledRunDate)
            {
                DateTime newDateNext = (DateTime)nextScheduledRunDate;
                DateTime? newDate = FindNextRunForThisWeek(newDateNext, asOfDate);

                if (!newDate.HasValue)
                {
                    newDate = FindNextRunForThisWeek(asOfDate, asOfDate);
                    if (!newDate.HasValue)
                    {
                        newDate = FindPrevDayOfWeek(asOfDate, this.WeekArray[0]);
                    }
                }
                while (newDate < asOfDate)
                {
                    newDate = newDate.Value.AddDays((Int32)OccursEveryNItterations * 7);
                }
                return newDate.Value;
            }

            /// <summary>
            /// SecondaryInteration must be a valid day of OrdinalMonth in startYear, or the
            /// DateTime constructor throws. AddYears turns a 29 February into the 28th in non-leap
            /// years, and later steps keep the 28th.
            /// </summary>
            private DateTime CalcNextSpecificYearPattern(DateTime asOfDate, Int32 startYear)
            {
                DateTime newDateNext = (DateTime)new DateTime((int)startYear, (int)this.OrdinalMonth, (int)this.SecondaryInteration);
                while (newDateNext < asOfDate)
                    newDateNext = newDateNext.AddYears(this.OccursEveryNItterations);

                return newDateNext;
            }

            /// <summary>
            /// Each month step recomputes the ordinal weekday in the month it lands in, so a third
            /// Monday stays a third Monday rather than keeping a fixed day number.
            /// </summary>
            private DateTime CalcNextRelativeMonthPattern(DateTime asOfDate, DateTime nextScheduledRunDate)
            {
                DateTime newDateNext = FindNextDayOfWeek_WithOrdinalOffset(nextScheduledRunDate.Year, nextScheduledRunDate.Month);
                while (newDateNext < asOfDate)
                {
                    newDateNext = newDateNext.AddMonths(OccursEveryNItterations);
                    newDateNext = FindNextDayOfWeek_WithOrdinalOffset(newDateNext.Year, newDateNext.Month);
                }

                return newDateNext;
            }

            /// <summary>
            /// Computes the first run on or after serverDate, with time removed, without any
            /// earlier schedule. WeekArray is sorted in place first. An unrecognized pattern is
            /// reported to the console and returns DateTime.MaxValue, which is later than any real
            /// date.
            /// </summary>
            public DateTime CalculateInitalRunDate(DateTime serverDate)
            {
                DateTime retValNewDateCalculated = DateTime.MaxValue;
                serverDate = serverDate.Date;
                
                if (this.WeekArray != null)
                    this.WeekArray.Sort();
                
                switch (RecurrencePattern)
                {
                    case ERecurrancePattern.DailyNDays :
                        retValNewDateCalculated = serverDate;
                        break;
                    case ERecurrancePattern.MonthlyRelativeDate :
                        // Steps N months if this month's occurrence has passed. The check below
                        // then caps the first run at next month's occurrence, e.g. with N 3 and
                        // the third Monday already past, next month's third Monday is used instead
                        // of the one three months on.
                        retValNewDateCalculated = CalcNextRelativeMonthPattern(serverDate, serverDate);
                        if (retValNewDateCalculated > serverDate.AddMonths(1))
                        {
                            retValNewDateCalculated = FindNextDayOfWeek_WithOrdinalOffset(serverDate.AddMonths(1).Year, serverDate.AddMonths(1).Month);
                        }
                        break;
                    case ERecurrancePattern.YearlyRelativeDate:
                        retValNewDateCalculated = CalcNextYearRelPattern(serverDate, (int)serverDate.Year);
                        break;
                    case ERecurrancePattern.DailyWeekdays:
                        retValNewDateCalculated = CalcNextWeekdayPattern(serverDate);
                        break;
                    case ERecurrancePattern.MonthlySpecificDay:
                        // Reduces the target day to this month's length. If the result has already
                        // passed, it moves one month and raises the day again, e.g. target 31 on
                        // the 15th of a 30-day month gives the 30th.
                        if (DateTime.DaysInMonth(serverDate.Year, serverDate.Month) < this.SecondaryInteration)
                            retValNewDateCalculated = new DateTime(serverDate.Year, serverDate.Month, DateTime.DaysInMonth(serverDate.Year, serverDate.Month));
                        else
                            retValNewDateCalculated = new DateTime(serverDate.Year, serverDate.Month, (int)this.SecondaryInteration);

                        if (retValNewDateCalculated < serverDate)
                        {
                            retValNewDateCalculated = retValNewDateCalculated.AddMonths(1);
                            retValNewDateCalculated = AdjustMonthySpecificDay(retValNewDateCalculated, this.SecondaryInteration);
                        }
                        
                        break;
                    case ERecurrancePattern.Weekly:

                        // Takes the next selected day still left in the current week, or else the
                        // earliest selected weekday after today, which falls in the next week.
                        DateTime? newDate = FindNextRunForThisWeek(serverDate, serverDate);
                        if (!newDate.HasValue)
                        {
                            newDate = FindNextDayOfWeek(serverDate, this.WeekArray[0]);
                        }

                        retValNewDateCalculated = newDate.Value;

                        break;
                    case ERecurrancePattern.YearlySpecificDate:

                        // This year's date if it is today or later, otherwise the same day next
                        // year.
                        retValNewDateCalculated = new DateTime((int)serverDate.Year, (int)this.OrdinalMonth, (int)this.SecondaryInteration);

                        if (retValNewDateCalculated < serverDate)
                        {
                            retValNewDateCalculated = retValNewDateCalculated.AddYears(1);
                        }
                        break;
                    default:
                        Console.WriteLine("There was an invalid recurrence pattern unable to calculate next run date.");
                        break;
                }

                return retValNewDateCalculated;
            }

            /// <summary>
            /// Raises a day that AddMonths shortened back to the target, or to the month's last day
            /// when the month is too short. Callers pass SecondaryInteration as the target.
            /// </summary>
            private DateTime AdjustMonthySpecificDay(DateTime intialRunDate, int targetedDayOfMonth)
            {
                //last day of month is earlier than  the default setting - so assume last day of month

                if (intialRunDate.Day < targetedDayOfMonth)
                {

                    int daysinMonth = DateTime.DaysInMonth(intialRunDate.Year, intialRunDate.Month);
                    if (daysinMonth < this.SecondaryInteration)
                        intialRunDate = new DateTime(intialRunDate.Year, intialRunDate.Month, daysinMonth);
                    else
                        intialRunDate = new DateTime(intialRunDate.Year, intialRunDate.Month, targetedDayOfMonth);
                }
                return intialRunDate;
            }

            /// <summary>
            /// Both dates are reduced to whole days. A schedule still after asOfDate is kept as it
            /// is. Otherwise WeekArray is sorted and the pattern catches up to a date on or after
            /// asOfDate, except DailyWeekdays, which only adjusts asOfDate for weekends. An
            /// unrecognized pattern returns DateTime.MaxValue.
            /// </summary>
            public DateTime CalculateNextRunDate(DateTime nextScheduledRunDate, DateTime asOfDate)
            {
                DateTime retValNewDateCalculated = DateTime.MaxValue;
                asOfDate = asOfDate.Date;
                nextScheduledRunDate = nextScheduledRunDate.Date;

                if (nextScheduledRunDate > asOfDate)
                {
                    retValNewDateCalculated = nextScheduledRunDate;
                }
                else
                {
                    if ( this.WeekArray != null )
                        this.WeekArray.Sort();
                    switch (RecurrencePattern)
                    {
                        case ERecurrancePattern.DailyNDays:
                            retValNewDateCalculated = CalcNextNDaysPattern(asOfDate, nextScheduledRunDate);
                            break;
                        case ERecurrancePattern.MonthlyRelativeDate:
                            retValNewDateCalculated = CalcNextRelativeMonthPattern(asOfDate, nextScheduledRunDate);
                            break;
                        case ERecurrancePattern.YearlyRelativeDate:
                            retValNewDateCalculated = CalcNextYearRelPattern(asOfDate, nextScheduledRunDate.Year);
                            break;
                        case ERecurrancePattern.DailyWeekdays:
                            retValNewDateCalculated = CalcNextWeekdayPattern(asOfDate);
                            break;
                        case ERecurrancePattern.MonthlySpecificDay:
                            retValNewDateCalculated = CalcNextSpecificDayPattern(asOfDate, nextScheduledRunDate);
                            break;
                        case ERecurrancePattern.Weekly:
                            retValNewDateCalculated = CalcNextWeeklyPattern(asOfDate, nextScheduledRunDate);
                            break;
                        case ERecurrancePattern.YearlySpecificDate:
                            retValNewDateCalculated = CalcNextSpecificYearPattern(asOfDate, nextScheduledRunDate.Year);
                            break;
                        default:
                            Console.WriteLine("There was an invalid recurrence pattern unable to calculate next run date.");
                            break;
                    }
                }
                return retValNewDateCalculated;
            }
        }

        public RecurringTaskQueueRecord()
        {

        }
        public RecurringTaskQueueRecord(Int32 queId)
        {
            this.Load<RecurringTaskQueueRecord>(queId);
        }

        /// <summary>
        /// Zero means not yet inserted, which is how ValidateForInsert and ValidateForDelete treat
        /// it. A change also sets KeyValueChanged.
        /// </summary>
        [ColumnMapping("Queueid")]
        [AutoNumber]
        public Int32 QueueId { get { return _queId; } set { if (_queId != value) { KeyValueChanged = true; Dirty = true; _queId = value;} } }

        [ColumnMapping("Description")]
        public String Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        [ColumnMapping("Nextrundate")]
        public DateTime NextRunDate
        {
            get
            {
                return _nextrundate;
            }

            set
            {
                if (_nextrundate != value)
                {
                    Dirty = true;
                    _nextrundate = value;
                }
            }
        }

        [ColumnMapping("DisplayIndex")]
        public double DisplayIndex
        {
            get
            {
                return _displayIndex;
            }

            set
            {
                if (_displayIndex != value)
                {
                    Dirty = true;
                    _displayIndex = value;
                }
            }
        }

        /// <summary>
        /// Raw pattern XML. Insert and Update overwrite it from PatternData. A direct write
        /// survives only when the cached pattern has not yet been loaded, because it is then parsed
        /// and serialized back.
        /// </summary>
        [ColumnMapping("Rpatterndata")]
        public string DONOTUSE_PatternDataString
        {
            get
            {
                return _rpatterndata;
            }

            set
            {
                if (_rpatterndata != value)
                {
                    Dirty = true;
                    _rpatterndata = value;
                }
            }
        }

        /**
         * warning ~ this insures that the string format is used, so any set to the property will overwrite the prior values.   proceed with caution
         * 
         */
        public IRecurrencePatternData PatternData
        {
            get
            {
                EnsurePatternDataPopulatedFromString();
                return _data;
            }
            set
            {
                EnsurePatternDataPopulatedFromString();   
                _data.OccursEveryNItterations = value.OccursEveryNItterations;
                _data.OrdinalMonth = value.OrdinalMonth;
                _data.RecurrencePattern = value.RecurrencePattern;
                _data.RelativeOrdinalOffset = value.RelativeOrdinalOffset;
                _data.SecondaryInteration = value.SecondaryInteration;
                _data.WeekArray = value.WeekArray;
            }
        }

        private void EnsurePatternDataPopulatedFromString()
        {
            //lazy loaded so ensure string has been loaded before you try to put anything in to it, or get anything out of it, otherwise you will lose built up pattern
            if (_data == null)
            {
                // A null or empty column gives the default pattern rather than a failed parse.
                if (!string.IsNullOrEmpty(DONOTUSE_PatternDataString))
                {
                    _data = RecurrancePatternData.Reconstitute(DONOTUSE_PatternDataString);
                }
                else
                {
                    _data = new RecurrancePatternData();
                }
            }
        }

        /// <summary>
        /// True only for an unsaved record with a non-blank description whose pattern has already
        /// been read or set through PatternData, and only when no row with the same description
        /// exists.
        /// </summary>
        public override bool ValidateForInsert(IConnection con = null)
        {
            bool retVal = false;
            if (this.QueueId == 0 && !string.IsNullOrWhiteSpace(this.Description) && this._data != null)
            {
                EntityCollection<RecurringTaskQueueRecord> queueList = LoadByDescription(this.Description, con);
                if (queueList.Count == 0)
                    retVal = true;
            }

            return retVal;
        }

        public override bool Insert(IConnection con = null)
        {
            // Order matters here. The pattern is serialized first so the stored column matches it.
            // NextRunDate is computed from the connection's server date when a connection is
            // given, else from Connection.GetTheServerTime. The display index is read just before
            // the row is written.
            DONOTUSE_PatternDataString = (this.PatternData as RecurrancePatternData).SerializeRelativeDateOffset();

            DateTime dToday = (con == null ? Connection.GetTheServerTime() : con.GetServerTime());
            NextRunDate = this.CalculateInitalRunDate(dToday.Date);
            DisplayIndex = GetNextDisplayIndex(con);
            return base.Insert(con);
        }

        public override bool Update(IConnection con = null)
        {
            string previousData = DONOTUSE_PatternDataString;

            DONOTUSE_PatternDataString = (this.PatternData as RecurrancePatternData).SerializeRelativeDateOffset();

            // Only a change in the serialized text restarts the schedule from today, so edits to
            // description or display order keep the current NextRunDate.
            if (DONOTUSE_PatternDataString != previousData)
            {
                DateTime dToday = (con == null ? Connection.GetTheServerTime() : con.GetServerTime());
                NextRunDate = this.CalculateInitalRunDate(dToday.Date);
            }

            return base.Update(con);
        }

        /// <summary>
        /// Refuses deletion while any task row carries this QueueId. An unsaved record, with id 0,
        /// is always allowed.
        /// </summary>
        public override bool ValidateForDelete(IConnection con = null)
        {
            if (this.QueueId != 0)
            {
                EntityCollection<RecurringTaskRecord> taskList = RecurringTaskRecord.LoadForQueue(this.QueueId, con);
                if (taskList.Count > 0)
                    return false;

            }
            return true;
        }

        /// <summary>
        /// Compares Nextrundate with the full server timestamp, not just its date. It disposes the
        /// connection only when it opened one itself.
        /// </summary>
        public EntityCollection<RecurringTaskQueueRecord> GetPendingQueues(Connection con = null)
        {
            Connection ownedCon = con ?? Manager.GetNewConnection();
            var cTime = ownedCon.GetServerTime();
            EntityCollection<RecurringTaskQueueRecord> retVal = EntityCollection<RecurringTaskQueueRecord>.EmptyCollection();

            retVal.AddRange(ownedCon.GetEntities<RecurringTaskQueueRecord>(GETPENDINGQUEUES, cTime));

            if (con == null)
                ownedCon.Dispose();

            return retVal;
        }

        /// <summary>
        /// Starts from the stored NextRunDate, so the result keeps the queue's existing phase.
        /// </summary>
        public DateTime CalculateNextRunDate(DateTime asOfDate)
        {
            return (this.PatternData as RecurrancePatternData).CalculateNextRunDate(this.NextRunDate, asOfDate);
        }

        public DateTime CalculateInitalRunDate(DateTime serverDate)
        {
            return (this.PatternData as RecurrancePatternData).CalculateInitalRunDate(serverDate);
        }

        /// <summary>
        /// For each queue it takes the first run on or after startDate, then asks again from the
        /// day after each result until past endDate. With a stored date D, every 2 days, and a
        /// range from D to D+5, it yields D, D+2 and D+4. A MaxValue result ends the loop at once.
        /// List.Sort is not stable, so runs on the same date come out in no fixed order.
        /// </summary>
        public static List<Tuple<DateTime, int>> GetQueueIdsInDateRange(DateTime startDate, DateTime endDate)
        {
            List<Tuple<DateTime, int>> retVal = new List<Tuple<DateTime, int>>();
            foreach (RecurringTaskQueueRecord rtqRec in EntityCollection<RecurringTaskQueueRecord>.LoadAll())
            {
                DateTime chkDate = rtqRec.CalculateNextRunDate(startDate);
                while(chkDate <= endDate)
                {

                    retVal.Add(new Tuple<DateTime, int>(chkDate, rtqRec.QueueId));

                    chkDate = rtqRec.CalculateNextRunDate(chkDate.AddDays(1));
                }
            }

            retVal.Sort((x, y) => x.Item1.CompareTo(y.Item1));

            return retVal;
        }

        /// <summary>
        /// The default insert trigger ways do not work in this table due to the default value in a disabel-using table
        /// as a fallback this method will provide an approximation of what the display index SHOULD be, otherwise assume 10
        /// which is probably safe anyway.
        /// </summary>
        private double GetNextDisplayIndex(IConnection con)
        {
            IConnection workingCon = con;
            double retVal = 10;
            try
            {
                if (workingCon == null)
                    workingCon = Manager.GetNewConnection();
                // Places the row 10 above the current highest index. An empty table yields 0 + 10
                // = 10, the same value used when the query throws.
                retVal = ((double)workingCon.ExecuteSQLScalarQuery("Select IFNULL( Max(DisplayIndex), 0.0 ) FROM admin.rtaskqueue")) + 10;

                if (con == null)
                    ((IDisposable)workingCon).Dispose();
            }
            catch(Exception Ex)
            {
                Console.WriteLine("There was an error getting the correct display index value.   Defaulting to 10 : " + Ex.Message);

            }
            return retVal;
        }

        public static EntityCollection<RecurringTaskQueueRecord> LoadByDescription(string description, IConnection con = null)
        {
            // The given connection must be a Connection for the cast; only a connection opened
            // here is disposed.
            Connection ownedCon = (Connection)con ?? Manager.GetNewConnection();
            var retVal = EntityCollection<RecurringTaskQueueRecord>.LoadByFilter(ownedCon, GETBYNAME, description);
            if (con == null)
                ownedCon.Dispose();
            return retVal;
        }
    }
}
