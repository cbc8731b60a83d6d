/*
 * Wraps an appointment record, exposing its provider, pattern, date, length and status fields.
 * From those it derives a start time, an end time and a per-five-minute copy of the pattern, each
 * computed on first read and then cached. PatternOverlaps lays two appointments' expanded patterns
 * on a shared five-minute grid spanning both, and reports whether any slot holds '2' in both.
 * ClearPattern resets the pattern to eighteen '0' characters and drops the cached expansion.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Appointment;
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Rallato.Office.API.InactivateProvider.Models
{
    public class Appointment : PersistentWrapperBase<AppointmentRecord>
    {
        /// <summary>
        /// Record.Status value that IsCompleted treats as completed.
        /// </summary>
        public const int CompletedAppointmentStatus = 150;

        /// <summary>
        /// Record.ApptBrokenClass value that IsUnscheduled matches.
        /// </summary>
        public const int UnscheduledAppointmentClass = 1;

        /// <summary>
        /// Cached result of GetPatternPerFiveMinuteTimeBlocks; a null or blank value means it has
        /// not been computed yet.
        /// </summary>
        private string _patternPerFiveMinute;
        /// <summary>
        /// DateTime.MinValue here and in the ending field marks a time that has not been computed
        /// yet.
        /// </summary>
        private DateTime _apptBeginningDateTime;
        private DateTime _apptEndingDateTime;

        public Appointment()
        {
            // A fresh record keeps the Record-backed properties from dereferencing null on a new
            // wrapper.
            Record = new AppointmentRecord();
        }

        public Appointment(AppointmentRecord record)
        {
            Record = record;
        }

        public virtual string ProviderId
        {
            get => Record.ProviderId;
            set => Record.ProviderId = value;
        }

        public virtual string AdditionalProviderId
        {
            get => Record.AddlProv;
            set => Record.AddlProv = value;
        }

        public virtual string Pattern
        {
            get => Record.ApptPattern;
            set => Record.ApptPattern = value;
        }

        /// <summary>
        /// Not backed by Record, so the value lives only on this wrapper.
        /// </summary>
        public virtual string StatusString { get; set; }

        public virtual DateTime AppointmentDate => Record.ApptDate;

        public virtual string OperatoryId => Record.OpId;

        public virtual string PatientName => Record.PatientName;

        public virtual short Duration => Record.ApptLength;

        public virtual byte TimeBlock => Record.TimeBlock;

        public virtual bool IsCompleted => Record.Status == CompletedAppointmentStatus;

        public virtual bool IsUnscheduled => Record.ApptBrokenClass == UnscheduledAppointmentClass;

        public virtual string PatternPerFiveMinute
        {
            get
            {
                // A blank cache triggers expansion, so an expansion that yields an empty string is
                // recomputed on every read.
                if (string.IsNullOrWhiteSpace(_patternPerFiveMinute))
                {
                    _patternPerFiveMinute = GetPatternPerFiveMinuteTimeBlocks();
                }
                
                return _patternPerFiveMinute;
            }
        }

        public virtual DateTime BeginningDateTime
        {
            get
            {
                if (_apptBeginningDateTime == DateTime.MinValue)
                {
                    // Takes only the calendar date from ApptDate and adds TimeHr and TimeMin with
                    // zero seconds.
                    _apptBeginningDateTime = new DateTime(
                        Record.ApptDate.Year, Record.ApptDate.Month, Record.ApptDate.Day, Record.TimeHr, Record.TimeMin, 0);
                }

                return _apptBeginningDateTime;
            }
        }

        public virtual DateTime EndingDateTime
        {
            get
            {
                if (_apptEndingDateTime == DateTime.MinValue)
                {
                    // For example, a 9:00 start with ApptLength 45 gives 9:45.
                    _apptEndingDateTime = BeginningDateTime.AddMinutes(Record.ApptLength);
                }

                return _apptEndingDateTime;
            }
        }

        #region --- Methods ----------------------------------------------

        /// <summary>
        /// Repeats each pattern character TimeBlock times, working in place: the character at index
        /// i sits at TimeBlock*i after earlier expansions, and TimeBlock-1 copies are inserted
        /// there. With Pattern "02" and TimeBlock 2 the builder goes "02", "002", "0022".
        /// </summary>
        protected virtual string GetPatternPerFiveMinuteTimeBlocks()
        {
            var appPatternInFiveMinuteBlocks = new System.Text.StringBuilder(Pattern);

            for (int originalpatternPosition = 0; originalpatternPosition < Pattern.Length; originalpatternPosition++)
            {
                appPatternInFiveMinuteBlocks
                    .Insert(
                    TimeBlock * originalpatternPosition,
                    Pattern[originalpatternPosition].ToString(),
                    TimeBlock - 1);
            }

            return appPatternInFiveMinuteBlocks.ToString();
        }

        public virtual void ClearPattern()
        {
            // Clearing the cache makes the next PatternPerFiveMinute read expand the new pattern.
            Pattern = new string( '0', 18 );
            _patternPerFiveMinute = string.Empty;
        }

        private DateTime Max( DateTime a, DateTime b ) => a > b ? a : b;
        private DateTime Min( DateTime a, DateTime b ) => a < b ? a : b;

        private Appointment GetFirstAppointment(Appointment otherAppointment)
        {
            // On equal start times this appointment counts as first, and GetSecondAppointment then
            // returns the other one, so the two never coincide.
            return BeginningDateTime <= otherAppointment.BeginningDateTime ? this : otherAppointment;
        }

        private Appointment GetSecondAppointment(Appointment otherAppointment)
        {
            return otherAppointment.BeginningDateTime >= BeginningDateTime ? otherAppointment : this;
        }

        private int TotalNumberOf5MinuteBlocks(Appointment otherAppointment)
        {
            DateTime firstSlotBeginning = Min(BeginningDateTime, otherAppointment.BeginningDateTime);
            // Whole five-minute blocks from the earlier start to the later end; a trailing partial
            // block is dropped.
            return (int)((Max(EndingDateTime, otherAppointment.EndingDateTime) - firstSlotBeginning).TotalMinutes / 5d);
        }

        public virtual bool PatternOverlaps(Appointment otherAppointment)
        {
            // Example: this appointment starts at 9:00 for 15 minutes with expansion "222", the
            // other starts at 9:10 for 10 minutes with "22". Total blocks are 4, offset is 2, and
            // the grids are "2220" and "0022". Index 2 holds '2' in both, so the result is true.
            int totalNumberOf5MinuteBlocks = TotalNumberOf5MinuteBlocks( otherAppointment );
            Appointment firstAppointment = GetFirstAppointment( otherAppointment );
            Appointment secondAppointment = GetSecondAppointment( otherAppointment );
            // The cast applies to TotalMinutes before the integer division by 5.
            var offsetBetweenFirstAndSecondPatterns = ( int ) ( secondAppointment.BeginningDateTime - firstAppointment.BeginningDateTime ).TotalMinutes / 5;

            char[] firstAptPatternPerFiveMinute = new char[ totalNumberOf5MinuteBlocks ];
            for( int i = 0; i < totalNumberOf5MinuteBlocks; i++ )
            {
                firstAptPatternPerFiveMinute[ i ] = '0';
            }

            for( int i = 0; i < firstAppointment.PatternPerFiveMinute.Length; i++ )
            {
                firstAptPatternPerFiveMinute[ i ] = firstAppointment.PatternPerFiveMinute[ i ];
            }

            char[] secondAptPatternPerFiveMinute = new char[ totalNumberOf5MinuteBlocks ];
            for( int i = 0; i < totalNumberOf5MinuteBlocks; i++ )
            {
                secondAptPatternPerFiveMinute[ i ] = '0';
            }

            // The second pattern is shifted right by the start offset so both grids index the same
            // five-minute slots.
            for( int i = 0; i < secondAppointment.PatternPerFiveMinute.Length; i++ )
            {
                secondAptPatternPerFiveMinute[ offsetBetweenFirstAndSecondPatterns + i ] = secondAppointment.PatternPerFiveMinute[ i ];
            }

            for( int i = 0; i < totalNumberOf5MinuteBlocks; i++ )
            {
                // Only slots that hold '2' in both grids count; matching '0' slots or other equal
                // characters are ignored.
                if( firstAptPatternPerFiveMinute[i] == '2' &&
                    firstAptPatternPerFiveMinute[ i ] == secondAptPatternPerFiveMinute[ i ] )
                    return true;
            }

            return false;
        }
        #endregion

        public virtual List<ApptProcedureInfo> Procedures
        {
            // Reads return null when Record is null, but writes dereference Record directly.
            get => Record?.Procedures;
            set => Record.Procedures = value;
        }
    }
}
