using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>A clinical note of a patient's progress (admin.clinicalnotes through ClinicalNoteRecord).</summary>
    public partial class ClinicalNoteContainer
    {
        private readonly ClinicalNoteRecord _record;

        public ClinicalNoteContainer(ClinicalNoteRecord record)
        {
            _record = record;
        }

        /// <summary>The note's id once it is stored.</summary>
        public int Key => _record.Key;

        /// <summary>Stores the note as a new note of the patient; true when it was written.</summary>
        public bool DbAdd(Patient patient)
        {
            _record.PatientId = patient.PatientId;
            return _record.Insert();
        }

        /// <summary>Stores the note as a new note of the patient on the caller's connection (in its transaction).</summary>
        public bool DbAdd(Rallato.Persist.Core.Connection connection, Patient patient)
        {
            _record.PatientId = patient.PatientId;
            return _record.Insert(connection);
        }
    }
}
