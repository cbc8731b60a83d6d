/*
 * Wraps a family-file alert note record so its note id and text can be read, set, loaded by alert
 * id and inserted through a connection. LoadPatientAlertNoteRecord must run before the properties
 * or Insert are used, because the constructor leaves the record unset.
 */
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    public class PatientAlertNoteRecordDao : IPatientAlertNoteRecordDao
    {
        private PatientAlertNoteRecord _patAlertNoteRecord;

        public PatientAlertNoteRecordDao()
        {
        }
        public int NoteId
        {
            get { return _patAlertNoteRecord.NoteId; }
            set { _patAlertNoteRecord.NoteId = value; }
        }

        public IPatientAlertNoteRecordDao NewPatientAlertNoteRecord()
        {
            var pat = new PatientAlertNoteRecord();
            // The initializer sets the fresh record first and then copies this instance's text
            // into it, so the calling instance must already hold a record.
            return new PatientAlertNoteRecordDao()
                       {
                           _patAlertNoteRecord = pat,
                           Text = _patAlertNoteRecord.Text
                       };
        }

        public string Text
        {
            get { return _patAlertNoteRecord.Text; }
            set { _patAlertNoteRecord.Text = value; }
        }

        public void Insert(IConnection con)
        {
            _patAlertNoteRecord.Insert(con);
        }

        public void LoadPatientAlertNoteRecord(int alertId, IConnection con)
        {
            _patAlertNoteRecord = new PatientAlertNoteRecord(alertId, con);
        }
    }
}
