/*
 * Builds or wraps a ContactRecord used as an office journal entry. The appointment constructor
 * creates a new record and fills it as an archived-appointment entry, taking the date, time,
 * patient and provider from the appointment. The record constructor only wraps an existing
 * contact. Properties read and write the record directly.
 */
using System;
using Rallato.Common.Contacts;
using Rallato.PORep;
using Rallato.POAssist.Repository;
using Rallato.POAssist.QueryCriteria;

namespace Pelnero.Family.Models
{
    public class OfficeJournalEntry : PersistentWrapperBase<ContactRecord>
    {
        private Appointment _appointment;

        #region Constructors

        public OfficeJournalEntry(Appointment appointment, long timeInSeconds = -1)
        {
            _appointment = appointment;

            // Record must exist before the property setters below run, since each of them writes
            // through it.
            Record = new ContactRecord();
            this.Date = appointment.Date;
            // The default of -1 means the appointment's own TimeInSeconds is used. An appointment
            // at 14:05 has 845 minutes, so 50700 seconds, giving a TimeSpan of 14:05:00.
            this.TimeOfDay = TimeSpan.FromSeconds(timeInSeconds == -1 ? appointment.TimeInSeconds : timeInSeconds);
            this.DataType = 0;
            this.ContactType = EOfficeJournalTypes.ArchiveAppt;
            // Unscheduled appointments, those with a MinValue date and a zero time, get a separate
            // title.
            this.Title = !appointment.IsUnscheduled ? "Archived Patient Appt" : "Archived Unscheduled Patient Appt";
            this.PatId = appointment.PatientId;
            this.ProviderId = appointment.ProviderId;
            this.ProvType = appointment.ProviderType;
        }
        public OfficeJournalEntry(ContactRecord record)
        {
            Record = record;
        }
        #endregion

        #region Properties

        public DateTime Date  
        {
            get { return Record.Date; }
            set { Record.Date = value; }
        }
        public TimeSpan TimeOfDay
        {
            get { return Record.TimeOfDay; }
            set { Record.TimeOfDay = value; }
        }

        public int PatId
        {
            get { return Record.PatId; }
            set { Record.PatId = value; }
        }

        public string ProviderId
        {
            get { return Record.ProviderId; }
            set { Record.ProviderId = value; }
        }

        public byte ProvType
        {
            get { return Record.ProvType; }
            set { Record.ProvType = value; }
        }

        public Rallato.Common.Contacts.EOfficeJournalTypes ContactType
        {
            get { return Record.ContactType; }
            set{ Record.ContactType = value; }
        }

        public string Title
        {
            get { return Record.Title; }
            set { Record.Title = value; }
        }

        public byte DataType
        {
            get { return Record.DataType; }
            set { Record.DataType = value; }
        }

        #endregion
      
    }
}
