/*
 * Maps rows of the FullNotes table to objects keyed by note type and note id, whose setters flag
 * changes for the inherited persistence logic. The static helpers run the named filters declared
 * on the class. GetNoteForAppt joins the text of every matching appointment note into one string.
 * SelectGenericNote returns the raw matching collection for any type and id.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using System;
using System.Text;

namespace Rallato.PORep
{
    /// <summary>
    /// contains a single block of text
    /// </summary>
    [TableMapping("FullNotes")]
    [DefineFilter("ApptNote", " notetype = 2 and noteid=?", new string[] { "@apptId" } )]
    [DefineFilter("genericNoteFilter", " notetype = ? and noteid = ?", new string[] { "@noteType", "@noteid" } )]
    public class FullNotesRecord : Persistent
    {
        // Passed to LoadByFilter and must equal the first DefineFilter name, whose one placeholder
        // takes the appointment id.
        public const string APPTNOTE_FILTER = "ApptNote";
        public const string GENERICNOTE_FILTER = "genericNoteFilter";

        /// <summary>
        /// This is the noteID for the standard Procedure Record default notetext message
        /// </summary>
        public const int PROCEDURE_RECORD_DEFAULT_NOTE_TEXT_KEY = 4;

        private byte _notetype = default;
        private int _noteid = default;
        private DateTime _notedate = default;
        private string _notetext = default;

        public FullNotesRecord() { }

        // Loads the row whose key matches the given type and id through the inherited Load.
        public FullNotesRecord(byte notetype, int noteid) =>
            this.Load<FullNotesRecord>(notetype, noteid);

        [ColumnMapping("Notetype")]
        [KeyColumn()]
        public byte Notetype
        {
            get => this._notetype;
            set
            {
                // Only a real change flags the record, and because this is a key column it also
                // sets KeyValueChanged.
                if (this._notetype != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._notetype = value;
                }
            }
        }

        [ColumnMapping("Noteid")]
        [KeyColumn()]
        public int Noteid
        {
            get => this._noteid;
            set
            {
                if (this._noteid != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._noteid = value;
                }
            }
        }

        [ColumnMapping("Notedate")]
        public virtual System.DateTime Notedate
        {
            get => this._notedate;
            set
            {
                if (this._notedate != value)
                {
                    this.Dirty = true;
                    this._notedate = value;
                }
            }
        }

        [ColumnMapping("Notetext")]
        public string Notetext
        {
            get => this._notetext;
            set
            {
                // string.Equals treats two nulls as equal, so null to null leaves the record
                // clean, and the comparison is ordinal and case-sensitive.
                if (!string.Equals(this._notetext, value))
                {
                    this.Dirty = true;
                    this._notetext = value;
                }
            }
        }

        public static string GetNoteForAppt(int apptID) =>
            FullNotesRecord.GetNoteForAppt(apptID, null);

        public static string GetNoteForAppt(int apptID, IConnection con)
        {
            // Runs on the given connection, or on a new one when none is given.
            EntityCollection<FullNotesRecord> records = EntityCollection<FullNotesRecord>
                .LoadByFilter(con, FullNotesRecord.APPTNOTE_FILTER, apptID);

            // When no note matches, the result is an empty string rather than null.
            if (records == null || records.Count < 1)
                return string.Empty;

            StringBuilder text = new StringBuilder(string.Empty);
            // Each text gets a trailing space, and a null text adds only the space; for example
            // "Pain" and "Recall" give "Pain Recall " before trimming.
            records.ForEach(record => 
                text.Append(record._notetext + " "));

            // Trim removes the last separator and any leading or trailing whitespace in the outer
            // texts, so the example becomes "Pain Recall".
            return text.ToString().Trim();
        }

        // Type goes before id, matching the order of the placeholders in genericNoteFilter.
        public static EntityCollection<FullNotesRecord> SelectGenericNote(IConnection con, byte noteType, int noteId) =>
            EntityCollection<FullNotesRecord>.LoadByFilter(con, GENERICNOTE_FILTER, noteType, noteId);
    }
}
