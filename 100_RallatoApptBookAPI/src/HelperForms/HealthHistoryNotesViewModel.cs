/*
 * Supplies the notes dialog with a patient's four notes, a title string and active health history
 * links, handing storage to a notes manager built for the patient and appointment. Note properties
 * are read-only in practice: their setters throw NotSupportedException, and changes go only
 * through UpdateNotes, which assigns the notes whose read-only flag is false and then saves once.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.ApptBook.API.HealthHistoryNotes;
using Rallato.POAssist;
using HHLinkRecord = Rallato.PORep.HealthHistory.HealthHistLinkRecord;

namespace Rallato.ApptBook.API.HelperForms
{
    public class HealthHistoryNotesViewModel : IHealthHistoryNotes
    {
        #region Members
        private Patient _pat;
        private HealthHistoryNotesManager _manager;
        private List<HHLinkRecord> items = new List<HHLinkRecord>();
        #endregion

        #region Properties
        public string HealthHistoryNote
        {
            get
            {
                // Returns an empty string rather than throwing when no patient is set; the
                // constructor assigns both the patient and the manager.
                if (_pat == null)
                {
                    return string.Empty;
                }

                return _manager.MedicalAlertNote;
            }

            set => throw new System.NotSupportedException();
        }

        public string PatientNote
        {
            get
            {
                if (_manager == null)
                {
                    return string.Empty;
                }

                return _manager.PatientNote;
            }

            set => throw new System.NotSupportedException();
        }

        public string AppointmentNote
        {
            get
            {
                if (_manager == null)
                {
                    return string.Empty;
                }

                return _manager.AppointmentNote;
            }

            set => throw new System.NotSupportedException();
        }

        public string GuarantorAccountNote
        {
            get
            {
                if (_manager == null)
                {
                    return string.Empty;
                }

                return _manager.GuarantorNote;
            }

            set => throw new System.NotSupportedException();
        }

        public int PatientId => _pat.PatientId;

        public string RecordsAsString
        {
            get
            {
                if (_manager == null)
                {
                    return string.Empty;
                }

                return _manager.MedicalAlerts;
            }

            set => throw new System.NotSupportedException();
        }

        public string GetPatientNameAndPrivacyString
        {
            get => _manager.GetPatientNameAndPrivacyString;
            set => throw new System.NotSupportedException();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Both objects are built from the same patient id, so PatientId and the manager's notes
        /// refer to the same patient.
        /// </summary>
        public HealthHistoryNotesViewModel(int patId, int apptId)
        {
            _pat = new Patient(patId);
            _manager = new HealthHistoryNotesManager(patId, apptId);
        }
        #endregion

        #region Public Methods
        public void RefreshMedAlerts()
        {
            _manager?.RefreshMedAlerts();
        }

        public IList<HHLinkRecord> LoadRecords()
        {
            // Keeps only records whose Status flag is true; the form appends prescriptions to this
            // list separately.
            return HHLinkRecord.LoadByPat(_pat.PatientId).Where(r => r.Status).ToList();
        }

        /// <summary>
        /// A flag is true when the matching editor is read-only; that note keeps the manager's
        /// current value, so masked text shown by the form is never written.
        /// </summary>
        public void UpdateNotes(
            bool patNoteIsReadOnly, 
            string patNoteText, 
            bool apptNoteIsReadOnly, 
            string apptNoteText,
            bool guarNoteIsReadOnly, 
            string guarNoteText,
            bool hhNoteIsReadOnly,
            string hhNoteText)
        {
            if (!patNoteIsReadOnly)
            {
                _manager.PatientNote = patNoteText;
            }

            if (!apptNoteIsReadOnly)
            {
                _manager.AppointmentNote = apptNoteText;
            }

            if (!guarNoteIsReadOnly)
            {
                _manager.GuarantorNote = guarNoteText;
            }

            if (!hhNoteIsReadOnly)
            {
                _manager.MedicalAlertNote = hhNoteText;
            }

            // Save runs even when every note was skipped.
            _manager.Save();

        }
        #endregion

    }
}
