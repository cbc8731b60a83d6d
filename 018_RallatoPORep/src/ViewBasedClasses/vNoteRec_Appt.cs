/*
 * Represents one row of v_notes, with notetype fixed at 2 by a class attribute and auto timestamps
 * ignored. Each setter marks the object Dirty only when the new value differs, and the key setter
 * also raises KeyValueChanged, so the Persistent base can tell edited or re-keyed objects from
 * untouched ones.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_notes")]
    [IgnoreAutoTimestampAttribute]
    [ConstantColumnParameterAttribute("notetype", 2)]
	public class vNoteRec_Appt : Persistent
	{
		#region Constructors and Methods


		public vNoteRec_Appt()
		{
		}

		public vNoteRec_Appt(int noteid)
			 
		{
			// Passes noteid to the base Load<T> with this type as T during construction.
			Load<vNoteRec_Appt>(noteid);
		}

		#endregion

	    #region Define the properties

	    /// <summary>
		/// Lastmodified : .
		/// </summary>
	    private System.DateTime _lastmodified;

        [ColumnMapping("Lastmodified")]
		public System.DateTime Lastmodified
		{
			get { return _lastmodified; }
			set
			{
				if (_lastmodified != value)
				{
					Dirty = true;
					_lastmodified = value;
				}
			}
		}

        /// <summary>
        /// Read-only and not column-mapped; it returns NOTETYPE, which has to stay equal to the 2
        /// in ConstantColumnParameterAttribute.
        /// </summary>
        public int NoteType    // hardcode type for appt due memos
        {
            get
            {
                return NOTETYPE;
            }
        }

		/// <summary>
		/// Noteid : .
		/// </summary>
		private int _noteid;

        [ColumnMapping("Noteid")]
        [KeyColumn]
		public int Noteid
		{
			get { return _noteid; }
			set
			{
				if (_noteid != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_noteid = value;
				}
			}
		}

		/// <summary>
		/// Notetext : .
		/// </summary>
		private string _notetext;

        [ColumnMapping("Notetext")]
		public string Notetext
		{
			get { return _notetext; }
			set
			{
				if (_notetext != value)
				{
					Dirty = true;
					_notetext = value;
				}
			}
		}


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

        private const int NOTETYPE = 2;
	}
}
