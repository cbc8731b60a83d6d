using Rallato.Persist;

namespace Rallato.PORep.eDex
{
	/// <summary>
	/// Entity class for the EDEX_NOTES table
	/// </summary>
	[TableMapping("edex_notes")]
	[DefineFilter( GET_NOTE_BY_TYPE_AND_ENTITY_ID, "Attachedtoid = ? AND Attachtotype = ? ", "@Attachedtoid", "@Attachtotype")]
    public class eDexNoteRecord : Persistent
    {

		#region Members
        internal const string GET_NOTE_BY_TYPE_AND_ENTITY_ID = "GetNoteByEntityID";

		private int		_additionalnoteid;
		private int		_attachedtoid;
		private int		_attachtotype;
		private string	_notetext			= null;



		#endregion

		#region Constructors and Initializers

		public eDexNoteRecord()
		{
		}

		public eDexNoteRecord(int noteid) 
		{
			this.Load<eDexNoteRecord>(noteid);
		}

        /// <summary>
        /// Loads the first note matching the entity id and type, copying its fields directly so
        /// that no Dirty or KeyValueChanged flags are set. If nothing matches, all fields keep
        /// their defaults.
        /// </summary>
        public eDexNoteRecord(int attachedtoid, int attachtotype)
        {
            // The arguments fill the placeholders in filter order: the attached id first, then the
            // type.
            EntityCollection<eDexNoteRecord> noteEC = EntityCollection<eDexNoteRecord>.LoadByFilter(GET_NOTE_BY_TYPE_AND_ENTITY_ID, attachedtoid, attachtotype);
            if (noteEC.Count > 0)
            {
                _additionalnoteid = noteEC[0].Additionalnoteid;
                _attachedtoid     = noteEC[0].Attachedtoid;
                _attachtotype     = noteEC[0].Attachtotype;
                _notetext         = noteEC[0].Notetext;
                // Carries over the loaded row's modified time, so the copy reflects the stored
                // timestamp.
                SetAutoModifiedTime(noteEC[0].AutoModifiedTime);
            }
        }
		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the ID to a contact or category as a note appendage      
		///
		/// </summary>	  
		[ColumnMapping("Additionalnoteid"),AutoNumber]
		public int Additionalnoteid
		{
			get { return _additionalnoteid; }
			set
			{
				// Although this property is the AutoNumber column, changing it sets only Dirty.
				// KeyValueChanged is set by Attachedtoid and Attachtotype instead.
				if(_additionalnoteid != value)
				{
					this.Dirty = true;
					_additionalnoteid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the ID to where the note is attached too...       
		///
		/// </summary>	  
		[ColumnMapping("Attachedtoid")]
		public int Attachedtoid
		{
			get { return _attachedtoid; }
			set
			{
				if(_attachedtoid != value)
				{
					this.KeyValueChanged = true;
					this.Dirty = true;
					_attachedtoid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the property to tell if the Additionalnoteid is for a Contact or a Category       
		///
		/// </summary>	  
		[ColumnMapping("Attachtotype")]
		public int Attachtotype
		{
			get { return _attachtotype; }
			set
			{
				if(_attachtotype != value)
				{
					this.KeyValueChanged = true;
					this.Dirty = true;
					_attachtotype = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the note text      
		///
		/// </summary>	  
		[ColumnMapping("Notetext")]
		public string Notetext
		{
			get { return _notetext; }
			set
			{
				if (_notetext != value)
				{
					this.Dirty = true;
					_notetext = value;
				}
			}
		}



        #endregion
    }

}
