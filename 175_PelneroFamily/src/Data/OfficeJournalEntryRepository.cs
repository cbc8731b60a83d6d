using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist.Repository;
using Rallato.Common.Contacts;
using Rallato.Persist.Common;
using Rallato.PORep;
using Models = Pelnero.Family.Models;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Office journal entries are kept as contact records, so the base repository's add and delete
    /// calls act on those rows.
    /// </summary>
    public class OfficeJournalEntryRepository : PersistentBaseRepository<Models.OfficeJournalEntry, ContactRecord>
    {
        #region Constructors

        public OfficeJournalEntryRepository(IConnection connection) : base(connection) { }

        #endregion

        #region Methods

        #region Protected Methods
        protected override Models.OfficeJournalEntry Convert(ContactRecord persistentObject)
        {
            return new Models.OfficeJournalEntry(persistentObject);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets office journal entries for the patient from a specific date
        /// </summary>
        /// <param name="patientId">Id of the patient</param>
        /// <param name="date">Date of the office journal entry</param>
        /// <param name="type">Type of the office journal entry</param>
        /// <returns>A List of office journal entries</returns>
        public IEnumerable<Models.OfficeJournalEntry> LoadOfficeJournalEntries(Int32 patientId, DateTime date,
            EOfficeJournalTypes type)
        {
            var records = ContactRecord.LoadForPatDateType(Connection, patientId, date, type);
            // A null result from the loader becomes an empty sequence, so callers never have to
            // check for null. The Select is lazy, so conversion only runs when the result is
            // enumerated.
            return records == null ? Enumerable.Empty<Models.OfficeJournalEntry>(): records.Select(p => Convert(p));
        }

        public virtual bool AddOfficeJournalEntryForArchivedAppointment(Models.OfficeJournalEntry officeJournalEntry)
        {
            //create at least one journal entry with the specific minutes and hours. If there is already one at that time, move it to the next minute
            var seconds = officeJournalEntry.TimeOfDay.TotalSeconds;
            // An unset date (DateTime.MinValue) is replaced with today's date before the search,
            // so the lookup and the stored entry use the same day.
            if (officeJournalEntry.Date == DateTime.MinValue)
                officeJournalEntry.Date = DateTime.Now;

            //this should match how the JE appointment creates office journal entries
            if (seconds == 0)
                seconds++;

            // Only Appointment entries from the same day in the window [seconds, seconds + 15)
            // count as collisions. For example, at 3600 s, entries from 3600 to 3614 match.
            var matchingEntries = LoadOfficeJournalEntries(officeJournalEntry.PatId, officeJournalEntry.Date, EOfficeJournalTypes.ArchiveAppt)
                                             .Where(oj => oj.TimeOfDay.TotalSeconds >= seconds && oj.TimeOfDay.TotalSeconds < seconds + 15);

            // matchingEntries is lazy, so the query runs here and again in Max.
            if(matchingEntries.Any())
            {
                //get the time of the highest seconds then add one
                var lastTimeOfDay = matchingEntries.Max(oj=>oj.TimeOfDay);
                // The entry moves one second past the latest match. For example, if the latest is
                // 10:00:07, the new time is 10:00:08, which can still fall inside the window.
                officeJournalEntry.TimeOfDay = lastTimeOfDay.Add(TimeSpan.FromSeconds(1));
            }

            // Add is called whether or not the time was shifted, so an entry is always attempted.
            return Add(officeJournalEntry);
        }

        #endregion

        #endregion Methods
    }
}
