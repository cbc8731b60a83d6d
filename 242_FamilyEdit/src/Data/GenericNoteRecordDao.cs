/*
 * Wraps one FullNotesRecord, a generic note of a given type for a guarantor. An instance made by
 * the public constructor holds no record and serves only as a factory through LoadNoteRecord or
 * NewNoteRecord. Its property accessors need a wrapped record, while Delete, Insert and Update
 * return false without one.
 */
using Rallato.PORep;
using Rallato.Persist.Common;

namespace FamilyEdit.Data {
    using System.Collections.Generic;

    public class GenericNoteRecordDao : IGenericNoteRecordDao
    {
        private FullNotesRecord _fullNoteRecord;

        public GenericNoteRecordDao()
        {
        }

        public byte Notetype
        {
            get { return _fullNoteRecord.Notetype; }
            set { _fullNoteRecord.Notetype = value; }
        }

        public int Noteid
        {
            get { return _fullNoteRecord.Noteid; }
            set { _fullNoteRecord.Noteid = value; }
        }
        public string NoteText
        {
            get { return _fullNoteRecord.Notetext; }
            set { _fullNoteRecord.Notetext = value; }
        }

        public IGenericNoteRecordDao LoadNoteRecord(
            int guarId,
            byte noteType,
            IConnection con)
        {
            IGenericNoteRecordDao noteRecordDao = null;
            List<Rallato.PORep.FullNotesRecord> records =
                Rallato.PORep.FullNotesRecord.SelectGenericNote(con, noteType, guarId);
            // Only the first matching record is wrapped. With no match the result is null.
            foreach (Rallato.PORep.FullNotesRecord rec in records) {
                noteRecordDao = new GenericNoteRecordDao(){_fullNoteRecord = rec};
                break; // should be only one.
            }

            return noteRecordDao;
        }

        public IGenericNoteRecordDao NewNoteRecord(byte noteType)
        {
            FullNotesRecord rec = new FullNotesRecord();
            // The object initializer assigns _fullNoteRecord before Notetype, which the Notetype
            // setter needs. The new record is not stored until Insert is called.
            return new GenericNoteRecordDao() { _fullNoteRecord = rec, Notetype = noteType };
        }
        public bool Delete(IConnection con)
        {
            bool retVal = false;
            // Returns the wrapped record's own Delete result.
            if (_fullNoteRecord != null)
                retVal = _fullNoteRecord.Delete(con);
            return retVal;
        }

        public bool Insert(IConnection con)
        {
            bool retVal = false;
            if (_fullNoteRecord != null)
                retVal = _fullNoteRecord.Insert(con);
            return retVal;
        }

        public bool Update(IConnection con)
        {
            bool retVal = false;
            if (_fullNoteRecord != null)
                retVal = _fullNoteRecord.Update(con);
            return retVal;
        }
    }
}
