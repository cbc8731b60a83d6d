/*
 * Maps a row of the "entity" table to a persistent contact record holding names, phone and fax
 * numbers, email, an address id, a guid, specialty and location. Each property setter marks the
 * record Dirty only when the new value differs. The key setter also flags KeyValueChanged. A copy
 * constructor duplicates everything but the key. FullName builds a display name from the name
 * parts. GetContactsByType loads all rows of one ENTITYTYPE through the named filter declared on
 * the class.
 */
namespace Rallato.PORep.HealthHistory {
    using System.Text;
	using Rallato.Persist;
	using Rallato.Persist.Common;
    using Rallato.Persist.Core;
	
	/// <summary>
	/// The "?" is bound to the byte that GetContactsByType passes, so it matches the numeric
	/// ENTITYTYPE value stored in Entitytype.
	/// </summary>
	[TableMapping("entity")]
	[DefineFilter(SELBY_TYPE, "entitytype = ? ", "@entitytype")]		
	public class EntityRecord: Persistent {

		private int _entityid; 		private byte _entitytype; 		private string _name; 		private string _firstname; 		private string _middlename; 		private string _workphone; 		private string _mobilephone; 		private string _email; 		private int  _addressid; 		private string _entityguid; 		private string _preferredname; 		private string _faxnumber; 		private string _specialty; 		private string _location; 

		private const string SELBY_TYPE = "LoadByEntityType";

        /// <summary>
        /// The values run 1, 2, 3 and are stored as the byte Entitytype. No member has the value 0.
        /// </summary>
        public enum ENTITYTYPE
		{
			CONTACT = 1,
			PRIMARY_CARE_PHYSICIAN,
            PHARMACY,
		}

		public EntityRecord() { }
		
		/// <summary>
		/// Copies every field except _entityid, so the copy has key 0. It assigns the fields
		/// directly, bypassing the setters, so no change flags are set here.
		/// </summary>
		public EntityRecord( EntityRecord copyrec )
		{
			this._entitytype = copyrec._entitytype;
			this._name = copyrec._name;
			this._firstname = copyrec._firstname;
			this._middlename = copyrec._middlename;
			this._workphone = copyrec._workphone;
			this._mobilephone = copyrec._mobilephone;
			this._email = copyrec._email;
			this._addressid = copyrec._addressid;
			this._entityguid = copyrec._entityguid;
			this._preferredname = copyrec._preferredname;
			this._faxnumber = copyrec._faxnumber;
			this._specialty = copyrec._specialty;
			this._location = copyrec._location;
		}
		/// <summary>
		/// Passes a null connection on to the two-argument constructor.
		/// </summary>
		public EntityRecord(int entityid)
			: this( entityid, null)
		{ }
		
		/// <summary>
		/// Fills the fields from the row whose key is entityid, using the given connection.
		/// </summary>
		public EntityRecord(int entityid, IConnection con)
		{
			Load<EntityRecord>( entityid, con );
		}
		
		[ ColumnMapping("Entityid") ]
		[ AutoNumber ]
		public int		Entityid
		{
			get
			{
				return this._entityid;
			}
			set
			{
				// Comparing first keeps an unchanged assignment from marking the record modified.
				// Only the key property also sets KeyValueChanged.
				if( this._entityid != value )
				{
					this.KeyValueChanged = true;
					this.Dirty = true;
					this._entityid = value;
				}
			}
		}

		[ColumnMapping("Entitytype") ]
		public byte		Entitytype
		{
			get
			{
				return this._entitytype;
			}
			set
			{
				// Like the other column setters, this marks Dirty only on a real change and leaves
				// KeyValueChanged alone.
				if( this._entitytype != value )
				{
					this.Dirty = true;
					this._entitytype = value;
				}
			}
		}
		
		[ColumnMapping("Name") ]
		public string		Name
		{
			get 
			{
				return this._name;
			}
			set
			{
				if( this._name != value )
				{
					this.Dirty = true;
					this._name = value;
				}
			}
		}
		
		[ColumnMapping("Firstname") ]
		public string		Firstname
		{
			get
			{
				return this._firstname;
			}
			set
			{
				if( this._firstname != value )
				{
					this.Dirty = true;
					this._firstname = value;
				}
			}
		}
		
		[ColumnMapping("Middlename") ]
		public string		Middlename
		{
			get
			{
				return this._middlename;
			}
			set
			{
				if( this._middlename != value )
				{
					this.Dirty = true;
					this._middlename = value;
				}
			}
		}
		
		[ColumnMapping("Workphone") ]
		[FormatAsPhone]
		public string		Workphone
		{
			get
			{
				return this._workphone;
			}
			set
			{
				if( this._workphone != value )
				{
					this.Dirty = true;
					this._workphone = value;
				}
			}
		}
		
		[ColumnMapping("Mobilephone") ]
		[FormatAsPhone]
		public string		Mobilephone
		{
			get
			{
				return this._mobilephone;
			}
			set
			{
				if( this._mobilephone != value )
				{
					this.Dirty = true;
					this._mobilephone = value;
				}
			}
		}
		
		[ColumnMapping("Email") ]
		public string		Email
		{
			get
			{
				return this._email;
			}
			set
			{
				if( this._email != value )
				{
					this.Dirty = true;
					this._email = value;
				}
			}
		}
		
		[ColumnMapping("Addressid") ]
		public int		Addressid
		{
			get
			{
				return this._addressid;
			}
			set
			{
				if( this._addressid != value )
				{
					this.Dirty = true;
					this._addressid = value;
				}
			}
		}
		
		[ColumnMapping("Entityguid") ]
		public string		Entityguid
		{
			get
			{
				return this._entityguid;
			}
			set
			{
				if( this._entityguid != value )
				{
					this.Dirty = true;
					this._entityguid = value;
				}
			}
		}
		
		[ColumnMapping("Preferredname") ]
		public string		Preferredname
		{
			get
			{
				return this._preferredname;
			}
			set
			{
				if( this._preferredname != value )
				{
					this.Dirty = true;
					this._preferredname = value;
				}
			}
		}
		
		[ColumnMapping("Faxnumber") ]
		[FormatAsPhone]
		public string		Faxnumber
		{
			get
			{
				return this._faxnumber;
			}
			set
			{
				if( this._faxnumber != value )
				{
					this.Dirty = true;
					this._faxnumber = value;
				}
			}
		}
		
		[ColumnMapping("Specialty") ]
		public string		Specialty
		{
			get
			{
				return this._specialty;
			}
			set
			{
				if( this._specialty != value )
				{
					this.Dirty = true;
					this._specialty = value;
				}
			}
		}
		
		[ColumnMapping("Location") ]
		public string		Location
		{
			get
			{
				return this._location;
			}
			set
			{
				if( this._location != value )
				{
					this.Dirty = true;
					this._location = value;
				}
			}
		}

        /// <summary>
        /// Example: Firstname "Ann", Middlename "B", Name "Lee" gives "Ann B. Lee". The period is
        /// added even to a full middle name, so "Beth" gives "Ann Beth. Lee". A null Name appends
        /// nothing, so "Ann" alone gives "Ann " with a trailing space.
        /// </summary>
        public string FullName
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(this.Firstname))
                {
                    sb.Append(this.Firstname + " ");
                }
                if (!string.IsNullOrEmpty(this.Middlename))
                {
                    sb.Append(this.Middlename + ". ");
                }
                sb.Append(this.Name);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Casts the enum to byte to match the filter's entitytype parameter, and uses the given
        /// connection.
        /// </summary>
        public static EntityCollection<EntityRecord> GetContactsByType( IConnection con, ENTITYTYPE type )
        {
            return EntityCollection<EntityRecord>.LoadByFilter(con,SELBY_TYPE,(byte)type);
        }
    }
}
