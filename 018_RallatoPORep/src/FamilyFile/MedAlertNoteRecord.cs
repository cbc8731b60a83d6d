using Rallato.Persist.Common;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Responsible for mapping the fullnotes table.
	/// </summary>
    [TableMapping("FullNotes")]
    [DefineFilter(LOAD_BY_ID, "NoteId = ?",
        "@NoteId"),
    ConstantColumnParameter("NoteType", (byte)66)]

    public class MedAlertNoteRecord : Persistent
    {
        #region MemberVariables
        internal const string LOAD_BY_ID = "LoadById";

        private int _noteId;
        private string _noteText;
        #endregion


        #region Constructors
        /// <summary>
        /// we need the default constructor for declarative programming
        /// </summary>
        public MedAlertNoteRecord()
        {
        }

        /// <summary>
        /// Summary description for the Constructor  of type MedAlertNoteRecord
        /// </summary>
        public MedAlertNoteRecord(int noteId)
        {
            // The key field is set before Load, so it already holds the id while the load runs.
            _noteId = noteId;
            this.Load<MedAlertNoteRecord>(new object[] { noteId });
        }
        #endregion


        #region Structural Definitions

        [ColumnMapping("Noteid"), KeyColumn]
        public int NoteId
        {
            get
            {
                return _noteId;
            }
            set
            {
                if (_noteId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _noteId = value;
                }
            }
        }

        [ColumnMapping("Notetext")]
        public string NoteText
        {
            get
            {
                return _noteText;
            }
            set
            {

                if (_noteText != value)
                {
                    Dirty = true;
                    _noteText = value;
                }
            }

        }

        #endregion

        /// <summary>
        /// The method for Loading Note record by Patid and sets into Collection.
        /// </summary>
        /// <param name="patId">Patid of the Guarantor</param>
        /// <returns>Returns Medicalalert notes Collection of Patient</returns>
        public static EntityCollection<MedAlertNoteRecord> LoadNote(int patId)
        {
            // Overload without a connection. It passes null through to the connection-taking
            // version.
            return LoadNote(null, patId);
        }
        public static EntityCollection<MedAlertNoteRecord> LoadNote(IConnection con, int patId)
        {
            // The value given is bound to the filter's single @NoteId placeholder.
            return EntityCollection<MedAlertNoteRecord>.LoadByFilter(con, LOAD_BY_ID, patId);
        }
    }
}
