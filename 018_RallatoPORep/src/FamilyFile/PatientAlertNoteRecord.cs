/*
 * Maps FullNotes rows to a note id and its text, with a ConstantColumnParameter giving NoteType
 * the value 38. The second constructor loads a note by id on a given connection.
 */
namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

	/// <summary>
	/// Note record.
	/// </summary>
    [ConstantColumnParameter("NoteType", (byte)38)]
    [TableMapping("FullNotes")]
    public class PatientAlertNoteRecord : Persistent
    {
        #region Fields
        private int _noteID;
        private string _text;
        #endregion

        #region Constructors
        public PatientAlertNoteRecord()
        {
        }

        public PatientAlertNoteRecord(int noteID, IConnection con)
        {
            // The key is passed as a one-element object array holding noteID.
            Load<PatientAlertNoteRecord>(new object[] { noteID }, con);
        }
        #endregion

        #region Database Column Properties
        /// <summary>
        /// NoteId is the key column, so a change raises KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("NoteID"), KeyColumn]
        public int NoteId
        {
            get { return _noteID; }
            set
            {
                if (_noteID != value)
                {
                    KeyValueChanged = true; //Ran setter
                    Dirty = true;
                    _noteID = value;
                }
            }
        }

        /// <summary>
        /// Text maps to the NoteText column.
        /// </summary>
        [ColumnMapping("NoteText")]
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    Dirty = true;
                    _text = value;
                }
            }
        }
        #endregion
    }
}
