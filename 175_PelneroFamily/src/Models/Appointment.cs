/*
 * Exposes an AppointmentRecord as an appointment with date flags and a time of day. Time is
 * counted in minutes after midnight, built from the record's hour and minute, and TimeInSeconds
 * turns it into seconds, with fallbacks when that time is zero. The flags compare Date with
 * DateTime.Today or check Status against the reserved status constants.
 */
using System;
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Pelnero.Family.Models
{
    public class Appointment : PersistentWrapperBase<AppointmentRecord>
    {
        public static int RESERVED_APPTSTATUS_BROKEN = 100;
        public static int RESERVED_APPTSTATUS_WAITCALL = 101;
        public static int RESERVED_APPTSTATUS_COMPLETED = 150;

        #region Constructors
        public Appointment(AppointmentRecord record)
        {
            Record = record;
        }
        #endregion

        #region Properties

        public int Id => Record.ApptId;

        public virtual DateTime Date =>  Record.ApptDate;

        public virtual DateTime BrokenDate
        {
            get { return Record.BrokenDate; }
            set { Record.BrokenDate = value; }
        }
        
        public virtual byte PBoard
        {
            get { return Record.Pinboard; }
            set { Record.Pinboard = value; }
        }

        public virtual byte Status
        {
            get { return Record.Status; }
            set { Record.Status = value; }
        }
       
        public virtual int PatientId => Record.PatientId;

        public virtual string ProviderId => Record.ProviderId;

        public virtual byte ProviderType => Record.RscType2;

        /// <summary>
        /// Minutes after midnight: TimeHr 9 and TimeMin 30 give 570.
        /// </summary>
        public virtual int Time => Record.TimeHr * 60 + Record.TimeMin;
        #endregion

        #region Flags

        public bool IsToday => Date == DateTime.Today;

        public bool IsFuture => Date > DateTime.Today;

        public bool IsPast => Date < DateTime.Today;

        /// <summary>
        /// Unscheduled means both the default DateTime.MinValue date and a zero time.
        /// </summary>
        public bool IsUnscheduled => this.Date == DateTime.MinValue && this.Time == 0;

        /// <summary>
        /// Broken needs a broken date to be set and a status of 100 or 101; a status of 150, or a
        /// BrokenDate of MinValue, gives false.
        /// </summary>
        public bool IsBroken => BrokenDate != DateTime.MinValue && (Status == RESERVED_APPTSTATUS_BROKEN || Status == RESERVED_APPTSTATUS_WAITCALL);

        public bool IsOnPinboard => this.PBoard == 1;

        #endregion

        #region Methods

        public virtual long TimeInSeconds
        {
            get
            {
                long value = this.Time * 60;

                // With no date and no time, the current clock time is used instead, e.g. 14:05:09
                // gives (14*60+5)*60+9 = 50709 seconds.
                if (Date == DateTime.MinValue && value == 0)
                {
                    var now = DateTime.Now;
                    value = (((now.Hour * 60) + now.Minute) * 60) + now.Second;
                }
                else if (value == 0)
                {
                    // A dated appointment with a zero time yields 1 second instead of 0.
                    value = value + 1;
                }

                return value;
            }
        }
        #endregion
    }
}
