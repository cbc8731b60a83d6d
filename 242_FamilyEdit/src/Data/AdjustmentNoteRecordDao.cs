/*
 * Wraps one AdjustmentNoteRecord, a type reached through the static import of AdjustmentRecord, so
 * its id and text can be set and the record inserted.
 */
using static Rallato.PORep.Finance.AdjustmentRecord;

namespace FamilyEdit.Data
{
    public class AdjustmentNoteRecordDao : IAdjustmentNoteRecordDao
    {
        private AdjustmentNoteRecord _adjustmentNoteRecord;

        public int NoteId
        {
            get
            {
                return _adjustmentNoteRecord.NoteId;
            }
            set
            {
                _adjustmentNoteRecord.NoteId = value;
            }
        }

        /// <summary>
        /// Call this first, because NoteId, Text and Insert all use the field it creates; each call
        /// replaces the wrapped record with a fresh one.
        /// </summary>
        public void NewAdjustmentNoteRecord()
        {
            _adjustmentNoteRecord = new AdjustmentNoteRecord();
        }

        public string Text
        {
            get
            {
                return _adjustmentNoteRecord.Text;
            }
            set
            {
                _adjustmentNoteRecord.Text = value;
            }
        }

        public void Insert(Rallato.Persist.Common.IConnection con)
        {
            _adjustmentNoteRecord.Insert(con);
        }
    }
}
