using Rallato.Persist;

namespace Rallato.PORep.eDex
{
	/// <summary>
	/// Entity class for the EDEX_NOTETEMPLATES table
	/// </summary>
	[TableMapping("edex_notetemplates")]
	public class eDexNoteTemplateRecord : Persistent
    {
		#region Members

		private int		_templateid;
		private string	_templatename;
		private string	_notetext			= null;



		#endregion

		#region Constructors and Initializers

		public eDexNoteTemplateRecord()
		{
		}

		public eDexNoteTemplateRecord(int templateid) 
		{
			this.Load<eDexNoteTemplateRecord>(templateid);
		}
		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the UID of the note template      
		///
		/// </summary>	  
		[ColumnMapping("Templateid"),AutoNumber]
		public int Templateid
		{
			get { return _templateid; }
			set
			{
				if(_templateid != value)
				{
					// Changing the key sets KeyValueChanged as well as Dirty.
					this.KeyValueChanged = true;
					this.Dirty = true;
					_templateid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the template      
		///
		/// </summary>	  
		[ColumnMapping("Templatename")]
		public string Templatename
		{
			get { return _templatename; }
			set
			{
				if (_templatename != value)
				{
					// Names longer than 79 characters are cut to their first 79. The comparison
					// uses the untruncated value, so re-assigning a long name marks the record
					// Dirty again.
					if(value != null && value.Length > 79)
					{
						value = value.Substring(0,79);
					}
					this.Dirty = true;
					_templatename = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the template string      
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
