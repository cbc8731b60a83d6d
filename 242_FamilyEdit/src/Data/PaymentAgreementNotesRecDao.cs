/*
 * Holds at most one payment agreement note record, either loaded by guarantor or created fresh
 * with NewNoteRecord, and lets callers read or append its text and then insert, update or delete
 * it. Text access and all three writes tolerate a missing record. The writes also skip a record
 * whose note id is 0, reporting true without touching the database.
 */
using System;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace FamilyEdit.Data
{
    public class PaymentAgreementNotesRecDao : IPaymentAgreementNotesRecDao
    {
        private const int NOTE_AGGREEMENT = 32;
        private PaymentAgreementNotesRecord _notesRecord;

        public byte NoteType
        {
            get { return _notesRecord.Notetype; }
            set { _notesRecord.Notetype = value; }
        }

        public int NoteId
        {
            get { return _notesRecord.Noteid; }
            set { _notesRecord.Noteid = value; }
        }

        public DateTime NoteDate
        {
            get { return _notesRecord.Notedate; }
            set { _notesRecord.Notedate = value; }
        }

        public void LoadNoteRecord(int guarId, IConnection con)
        {
            // The lookup may leave no record; the other members check for null before using it.
            _notesRecord = PaymentAgreementNotesRecord.GetPmtAgreementNoteByGuarOnly(guarId, con);
        }

        public string GetNoteText()
        {
            var noteText = string.Empty;
            if (_notesRecord != null)
            {
                noteText = _notesRecord.Notetext;
            }
            return noteText;
        }
        public void AppendNoteText(string text)
        {
            if (_notesRecord != null)
            {
                // Appends to the existing text; with no record loaded, the appended text is
                // dropped silently.
                _notesRecord.Notetext += text;
            }
        }


        public bool Update(IConnection con)
        {
            var ret = true;
            if (_notesRecord != null && _notesRecord.Noteid != 0)
            {
                ret = _notesRecord.Update(con);
            }
            return ret;
        }

        public bool Delete(IConnection con)
        {
            var ret = true;
            if (_notesRecord != null && _notesRecord.Noteid != 0)
            {
                ret = _notesRecord.Delete(con);
            }
            return ret;
        }

        public bool Insert(IConnection con)
        {
            var ret = true;
            // With a note id of 0 nothing is inserted and true is still returned, so a note must
            // carry a non-zero id from NewNoteRecord to be written.
            if (_notesRecord != null && _notesRecord.Noteid != 0)
            {
                ret = _notesRecord.Insert(con);
            }
            return ret;
        }

        public IPaymentAgreementNotesRecDao NewNoteRecord(int noteId, DateTime noteDate)
        {
            // Discards any loaded record and returns this same instance, which now holds the new
            // note typed with the fixed NOTE_AGGREEMENT value.
            _notesRecord = new PaymentAgreementNotesRecord();
            NoteType = NOTE_AGGREEMENT;
            NoteId = noteId;
            NoteDate = noteDate;
            return this;
        }
    }
}
