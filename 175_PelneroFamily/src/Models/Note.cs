/*
 * Wraps a FullNotesRecord as a note with an id, text and a typed NoteType.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep;
using System;

namespace Pelnero.Family.Models
{
    public class Note : PersistentWrapperBase<FullNotesRecord>
    {
        #region Constructor

        public Note(FullNotesRecord noteRecord)
        {
            Record = noteRecord;
        }
        #endregion

        #region Properties

        public int Id
        {
            get { return Record.Noteid; }
            set { Record.Noteid = value; }
        }

        public string Text
        {
            get { return Record.Notetext; }
            set { Record.Notetext = value; }
        }

        public NoteType Type
        {
            // The stored byte is cast to NoteType without a check, so a byte with no matching enum
            // member still comes back as that numeric value.
            get { return (NoteType)Record.Notetype; }
            set { Record.Notetype = (byte)value; }
        }
        #endregion
    }
}
