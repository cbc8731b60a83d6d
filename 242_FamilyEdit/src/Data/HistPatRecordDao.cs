/*
 * Loads one historical patient record by patient id so that its guarantor id can be changed and
 * saved. While no record is held, GuarId reads 0, assignments to it are ignored and UpdateRecord
 * does nothing.
 */
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data {
    public class HistPatRecordDao : IHistPatRecordDao {
        private HistPatRecord _histPatRecord;

        public HistPatRecordDao() {
        }

        public void LoadPatientRecord(int patId, IConnection con) {
            _histPatRecord = HistPatRecord.LoadByPatId(patId, con);
        }

        public int GuarId {
            get {
                if (_histPatRecord != null) {
                    return _histPatRecord.Guarid;
                }

                return 0;
            }
            set {
                if (_histPatRecord != null) {
                    _histPatRecord.Guarid = value;
                }
            }
        }

        public void UpdateRecord(IConnection con) {
            if (_histPatRecord == null) return;
            _histPatRecord.Update(con);
        }
    }
}
