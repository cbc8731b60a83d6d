/*
 * Holds one guarantor note record for creation. NewGuarNoteRecord must be called before NoteId,
 * Text or Insert, because each of them reads the record it creates.
 */
using Rallato.Persist.Common;

namespace FamilyEdit.Data {
    using Rallato.PORep.FamilyFile;

    public class GuarNoteRecordDao : IGuarNoteRecordDao {
        private GuarantorNoteRecord _guarantorNoteRecord;

        public GuarNoteRecordDao() {
        }

        public int NoteId {
            get { return _guarantorNoteRecord.NoteId; }
            set { _guarantorNoteRecord.NoteId = value; }
        }

        /// <summary>
        /// Each call replaces any earlier record with a blank one.
        /// </summary>
        public void NewGuarNoteRecord() {
            _guarantorNoteRecord = new GuarantorNoteRecord();
        }

        public string Text {
            get { return _guarantorNoteRecord.Text; }
            set { _guarantorNoteRecord.Text = value; }
        }

        public void Insert(IConnection con) {
            _guarantorNoteRecord.Insert(con);
        }
    }
}
