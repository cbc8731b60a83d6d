/*
 * Wraps one PatientAlertsRecord and exposes its fields, with GuarId mapped to GuaratorId. Besides
 * updating and inserting the held record, it makes new wrappers: one for each of a guarantor's
 * loaded alerts, one for a blank record, or one for a copy of the held record.
 */
using System.Collections.Generic;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data {
    public class PatientAlertsRecordDao : IPatientAlertsRecordDao {
        private readonly PatientAlertsRecord _patientAlertsRecord;

        public PatientAlertsRecordDao(Rallato.PORep.FamilyFile.PatientAlertsRecord record) {
            _patientAlertsRecord = record;
        }

        public void UpdateRecord(IConnection con) {
            _patientAlertsRecord.Update(con);
        }

        public int AlertId {
            get { return _patientAlertsRecord.AlertId; }
            set { _patientAlertsRecord.AlertId = value; }
        }

        public EPatientAlertType AlertType {
            get { return _patientAlertsRecord.AlertType; }
            set { _patientAlertsRecord.AlertType = value; }
        }

        public int GuarId {
            get { return _patientAlertsRecord.GuaratorId; }
            set { _patientAlertsRecord.GuaratorId = value; }
        }

        public int PatId {
            get { return _patientAlertsRecord.PatId; }
            set { _patientAlertsRecord.PatId = value; }
        }

        public byte Apptsymbol {
            get { return _patientAlertsRecord.Apptsymbol; }
            set { _patientAlertsRecord.Apptsymbol = value; }
        }
        /// <summary>
        /// Reads no state of this instance. The GuarId parameter hides the property of the same
        /// name, and each loaded record gets its own wrapper.
        /// </summary>
        public List<IPatientAlertsRecordDao> LoadPatientAlertRecords(int GuarId) {
            List<IPatientAlertsRecordDao> list = new List<IPatientAlertsRecordDao>();
            List<Rallato.PORep.FamilyFile.PatientAlertsRecord> records =
                Rallato.PORep.FamilyFile.PatientAlertsRecord.LoadByGuarId(GuarId);
            foreach (Rallato.PORep.FamilyFile.PatientAlertsRecord rec in records) {
                IPatientAlertsRecordDao dao = new PatientAlertsRecordDao(rec);
                list.Add(dao);
            }

            return list;
        }
        public IPatientAlertsRecordDao GetBlankPatientAlertsRecord() {
            // The blank record is not stored until InsertRecord is called on the returned wrapper.
            return new PatientAlertsRecordDao(new PatientAlertsRecord());
        }

        /// <summary>
        /// The result of Copy gets a new wrapper, so edits through it change that record and not
        /// the held one. InsertRecord on the new wrapper stores it.
        /// </summary>
        public IPatientAlertsRecordDao GetCopyOfPatientAlertsRecord() {
            PatientAlertsRecord rec = _patientAlertsRecord.Copy();
            return new PatientAlertsRecordDao(rec);
        }

        public void InsertRecord(IConnection con) {
            _patientAlertsRecord.Insert(con);
        }
    }
}
