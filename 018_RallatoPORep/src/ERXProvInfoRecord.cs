/*
 * Maps one row of the erxprovinfo table to typed properties through the TableMapping and
 * ColumnMapping attributes, with Providerid as the key column. Each setter compares the new value
 * with the stored one and sets Dirty only on a change, so reassigning the same value leaves the
 * record unmarked. The key setter also sets KeyValueChanged. The string constructor hands the
 * provider id to the inherited Load to fill the fields.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep
{

	[TableMapping("erxprovinfo")]
	public class ERXProvInfoRecord : Rallato.Persist.Persistent
	{
	#region property values
		/// <summary>
		/// Until they are loaded or assigned, the DateTime fields hold DateTime.MinValue, the bool
		/// fields false and the int field 0.
		/// </summary>
		private System.DateTime _automodifiedtimestamp;
		private string _providerid;
		private bool _deaschedule2;
		private bool _deaschedule3;
		private bool _deaschedule4;
		private bool _deaschedule5;
		private string _suffix;
		private string _email;
		private System.DateTime _deaexpiration;
		private string _statelicensestate;
		private System.DateTime _statelicenseexpiration;
		private string _specialitycd;
		private string _fullnpi;
		private string _fulldea;
		private int _allscriptsid;
		private string _fax;

	#endregion
	#region constructor/destructor
		/// <summary>
		/// Leaves every field at its default value.
		/// </summary>
		public ERXProvInfoRecord()
		{
		}

		/// <summary>
		/// Fills this instance from the row whose key equals providerid through the inherited Load.
		/// </summary>
		public ERXProvInfoRecord(string providerid) : base()
		{
			this.Load<ERXProvInfoRecord>(providerid);
		}
	#endregion
	#region Copmon Column Zero Properties
	
		[ColumnMapping("Automodifiedtimestamp")]
		public System.DateTime  Automodifiedtimestamp
		{
			get
			{
				return _automodifiedtimestamp;
			}
			set
			{
				// DateTime equality compares ticks and ignores Kind, so the same instant assigned
				// with a different Kind does not set Dirty.
				if( _automodifiedtimestamp != value ) 
				{
					Dirty = true;
					_automodifiedtimestamp = value;
				}
			}
		}

		/// <summary>
		/// The only setter in this record that also sets KeyValueChanged, which marks that the
		/// KeyColumn value itself has changed.
		/// </summary>
		[ColumnMapping("Providerid"), KeyColumn()]
		public string  Providerid
		{
			get
			{
				return _providerid;
			}
			set
			{
				// String inequality compares text, so a different string instance with the same
				// characters does not set Dirty.
				if( _providerid != value ) 
				{
					KeyValueChanged = true;
					Dirty = true;
					_providerid = value;
				}
			}
		}

		[ColumnMapping("Deaschedule2")]
		public bool  Deaschedule2
		{
			get
			{
				return _deaschedule2;
			}
			set
			{
				if( _deaschedule2 != value ) 
				{
					Dirty = true;
					_deaschedule2 = value;
				}
			}
		}

		[ColumnMapping("Deaschedule3")]
		public bool  Deaschedule3
		{
			get
			{
				return _deaschedule3;
			}
			set
			{
				if( _deaschedule3 != value ) 
				{
					Dirty = true;
					_deaschedule3 = value;
				}
			}
		}

		[ColumnMapping("Deaschedule4")]
		public bool  Deaschedule4
		{
			get
			{
				return _deaschedule4;
			}
			set
			{
				if( _deaschedule4 != value ) 
				{
					Dirty = true;
					_deaschedule4 = value;
				}
			}
		}

		[ColumnMapping("Deaschedule5")]
		public bool  Deaschedule5
		{
			get
			{
				return _deaschedule5;
			}
			set
			{
				if( _deaschedule5 != value ) 
				{
					Dirty = true;
					_deaschedule5 = value;
				}
			}
		}

		[ColumnMapping("Suffix")]
		public string  Suffix
		{
			get
			{
				return _suffix;
			}
			set
			{
				if( _suffix != value ) 
				{
					Dirty = true;
					_suffix = value;
				}
			}
		}

		[ColumnMapping("Email")]
		public string  Email
		{
			get
			{
				return _email;
			}
			set
			{
				if( _email != value ) 
				{
					Dirty = true;
					_email = value;
				}
			}
		}

		[ColumnMapping("Deaexpiration")]
		public System.DateTime  Deaexpiration
		{
			get
			{
				return _deaexpiration;
			}
			set
			{
				if( _deaexpiration != value ) 
				{
					Dirty = true;
					_deaexpiration = value;
				}
			}
		}

		[ColumnMapping("Statelicensestate")]
		public string  Statelicensestate
		{
			get
			{
				return _statelicensestate;
			}
			set
			{
				if( _statelicensestate != value ) 
				{
					Dirty = true;
					_statelicensestate = value;
				}
			}
		}

		[ColumnMapping("Statelicenseexpiration")]
		public System.DateTime  Statelicenseexpiration
		{
			get
			{
				return _statelicenseexpiration;
			}
			set
			{
				if( _statelicenseexpiration != value ) 
				{
					Dirty = true;
					_statelicenseexpiration = value;
				}
			}
		}

		[ColumnMapping("Specialitycd")]
		public string  Specialitycd
		{
			get
			{
				return _specialitycd;
			}
			set
			{
				if( _specialitycd != value ) 
				{
					Dirty = true;
					_specialitycd = value;
				}
			}
		}

		[ColumnMapping("Fullnpi")]
		public string  Fullnpi
		{
			get
			{
				return _fullnpi;
			}
			set
			{
				if( _fullnpi != value ) 
				{
					Dirty = true;
					_fullnpi = value;
				}
			}
		}

		[ColumnMapping("Fulldea")]
		public string  Fulldea
		{
			get
			{
				return _fulldea;
			}
			set
			{
				if( _fulldea != value ) 
				{
					Dirty = true;
					_fulldea = value;
				}
			}
		}

		/// <summary>
		/// Assigning 0 to a fresh record leaves it clean, because 0 is already the stored value.
		/// </summary>
		[ColumnMapping("Allscriptsid")]
		public int  Allscriptsid
		{
			get
			{
				return _allscriptsid;
			}
			set
			{
				if( _allscriptsid != value ) 
				{
					Dirty = true;
					_allscriptsid = value;
				}
			}
		}

		[ColumnMapping("Fax")]
		public string  Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				if( _fax != value ) 
				{
					Dirty = true;
					_fax = value;
				}
			}
		}
	#endregion

	}

}
