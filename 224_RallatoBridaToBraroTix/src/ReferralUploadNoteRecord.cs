/*
 * Maps a row of the fullnotes table onto a note id and its text. The class attribute pins the
 * NoteType column to the constant 99. The two-argument constructor loads the row at once through
 * the Persistent base. Changing NoteId raises both KeyValueChanged and Dirty, while the text
 * setter raises only Dirty.
 */
using System;
using System.Data.Odbc;

using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.BridaTo.BraroTix
{
    /* *****************************************************************************
     * 	ReferralUploadNoteRecord :  Record to house a referral upload note.
     * ***************************************************************************** */
    [TableMapping("fullnotes"), ConstantColumnParameter("NoteType", (byte)99)]
    public class ReferralUploadNoteRecord : Persistent
    {
        private int m_noteId;
        private string m_text;
        public ReferralUploadNoteRecord() { }
        /// <summary>
        /// Passes type and noteId to Load in that order, although NoteId is the only property
        /// marked as a key column.
        /// </summary>
        public ReferralUploadNoteRecord(short type, int noteId) { Load<ReferralUploadNoteRecord>(type, noteId); }

        [ColumnMapping("NoteId"), KeyColumn]
        public int NoteId
        {
            get { return m_noteId; }
            set
            {
                if (m_noteId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    m_noteId = value;
                }
            }
        }

        [ColumnMapping("NoteText")]
        public String Text
        {
            get { return m_text; }
            set
            {
                if (m_text != value)
                {
                    Dirty = true;
                    m_text = value;
                }
            }
        }


    }	/* ReferralUploadNoteRecord */
}
