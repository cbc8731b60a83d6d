/*
 * Loads a patient record, its guarantor and one appointment's note, then wraps four editable
 * notes. The medical alert, patient and guarantor notes are keyed by identifier strings, and the
 * appointment note by appointment id. Callers edit the notes through string properties. Save
 * writes only the notes whose text changed. MedicalAlerts is a separate read-only summary rebuilt
 * from the patient's alert strings. All database reads happen in the constructor, and the patient
 * must be loaded before the identifiers are read.
 */
using Rallato.Common.Appointment;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public class HealthHistoryNotesManager
    {
        /// <summary>
        /// The source for the patient and guarantor identifiers, alert strings and the medical
        /// alert note text.
        /// </summary>
        private Patient _poaPatient;

        // health history notes
        private IHealthHistoryNote _apptNote;
        private IHealthHistoryNote _medAlertsNote;
        private IHealthHistoryNote _patientNote;
        private IHealthHistoryNote _guarantorNote;

        public HealthHistoryNotesManager(int patId, int apptId)
        {
            InitializeFields(patId, apptId);
        }

        public int PatientId => _poaPatient.PatientId;
        /// <summary>
        /// The alert strings joined with "; ".
        /// </summary>
        public string MedicalAlerts { get; private set; }

        public string MedicalAlertNote
        {
            get => _medAlertsNote.Text;
            set => _medAlertsNote.Text = value;
        }

        public string PatientNote
        {
            get => _patientNote.Text;
            set => _patientNote.Text = value;
        }

        public string AppointmentNote
        {
            get => _apptNote.Text;
            set => _apptNote.Text = value;
        }

        public string GuarantorNote
        {
            get => _guarantorNote.Text;
            set => _guarantorNote.Text = value;
        }

        public string GetPatientNameAndPrivacyString => _poaPatient.Name_LFMP_PRIVACY;

        public void RefreshMedAlerts()
        {
            _poaPatient.Refresh();
            BuildMedicalAlertsString();
            // A reloaded value that differs from the current text marks the note changed, so the
            // next Save writes it. Any unsaved edit to this note is replaced.
            _medAlertsNote.Text = _poaPatient.MedAlertNote;
        }

        /// <summary>
        /// An exception from one note propagates and stops the notes after it.
        /// </summary>
        public void Save()
        {
            _medAlertsNote.ApplyChanges();
            _patientNote.ApplyChanges();
            _apptNote.ApplyChanges();
            _guarantorNote.ApplyChanges();
        }
        
        private void InitializeFields(int patid, int apptid)
        {
            var pat = new PatientRecord(patid);
            _poaPatient = new Patient(pat);

            // The guarantor note is keyed by the guarantor's identifier, not the patient's.
            var guarGuid = _poaPatient.Guarantor.PatientIdentifier;
            var patGuid = _poaPatient.PatientIdentifier;
            
            var apptNoteText = FullNotesRecord.GetNoteForAppt(apptid);

            _apptNote = new AppointmentNote(apptid, apptNoteText);
            _medAlertsNote = new MedicalAlertNote(patGuid, _poaPatient.MedAlertNote);
            // The patient and guarantor texts come from PatientRecord, while the alert note text
            // comes from the Patient wrapper.
            _patientNote = new PatientNote(patGuid, pat.PatientNote);
            _guarantorNote = new GuarantorNote(guarGuid, pat.GuarantorNote);
            
            BuildMedicalAlertsString();
        }

        private void BuildMedicalAlertsString()
        {
            MedicalAlerts = string.Empty;
            foreach (var alertString in _poaPatient.MedicalAlertStrings)
            {
                MedicalAlerts += $"{alertString}; ";
            }

            // Removes the trailing "; ". For example, A and B build "A; B; ", which becomes "A;
            // B". With no alerts the result stays empty.
            if (MedicalAlerts.Length > 2)
                MedicalAlerts = MedicalAlerts.Substring(0, MedicalAlerts.Length - 2);
        }
    }
}
