/*
 * Maps guarantor notes kept in the shared FullNotes table. The class-level ConstantColumnParameter
 * pins every instance to NoteType 16, which sets these rows apart from other note kinds mapped to
 * the same table, such as PatientNoteRecord's type 3. NoteId is the key and Text the note body,
 * and the id constructor loads the row immediately.
 */
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Responsible for mapping the fullnotes table.
	/// </summary>
	[TableMapping("FullNotes"),
	ConstantColumnParameter("NoteType", (byte)16)]
	public class GuarantorNoteRecord : Persistent
	{
		#region Constructors
		/// <summary>
		/// we need the default constructor for declarative programming
		/// </summary>
		public GuarantorNoteRecord ()
		{
		}

		public GuarantorNoteRecord (int noteID)
		{
			// The id goes to Load as a one-element object array of key values.
			this.Load<GuarantorNoteRecord> (new object[] { noteID });
		}
		#endregion

		#region Finance Definitions
        private int _noteID;

        /// <summary>
        /// int primary key to the table
        /// </summary>
        [ColumnMapping("NoteID"), KeyColumn]
        public int NoteId
        {
            get
            {
                return _noteID;
            }
            set
            {
                // A different id raises KeyValueChanged alongside Dirty; an equal id changes
                // neither flag.
                if (_noteID != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _noteID = value;
                }
            }
        }
        private string _text;

        [ColumnMapping("NoteText")]
        public string Text
        {
            get
            {
                return _text;
            }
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
