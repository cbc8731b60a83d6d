/*
 * Contract for the note texts kept together for one patient (health history, patient, appointment
 * and guarantor account), along with health history link records and a medical alert refresh.
 */
using System.Collections.Generic;
using Rallato.PORep.HealthHistory;

namespace Rallato.ApptBook.API.HelperForms
{
    internal interface IHealthHistoryNotes
    {
        string HealthHistoryNote { get; set; }
        string PatientNote { get; set; }
        string AppointmentNote { get; set; }
        string GuarantorAccountNote { get; set; }
        string RecordsAsString { get; set; }
        string GetPatientNameAndPrivacyString { get; set; }

        void RefreshMedAlerts();
        int PatientId { get; }
        IList<HealthHistLinkRecord> LoadRecords();
        /// <summary>
        /// Takes a read-only flag with each note text.
        /// </summary>
        void UpdateNotes(bool patNoteIsReadOnly, string patNoteText, bool apptNoteIsReadOnly, string apptNoteText, bool guarNoteIsReadOnly, string guarNoteText, 
            bool hhNoteIsReadOnly, string hhNoteText);
    }
}
