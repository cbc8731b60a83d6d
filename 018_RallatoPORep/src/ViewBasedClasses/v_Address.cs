using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System;
namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// The data access class for the table v_address
	/// </summary>
	[TableMapping("v_address")]
	public class v_Address : Persistent
	{
		/// <summary>
		/// Constructs a new instance of v_Address
		/// </summary>
		public v_Address() : base()
		{
		}

		/// <summary>
		/// Constructs a new instance of v_Address
		/// </summary>
		/// <param name="address_addrid">The Address_addrid to load a v_Address for</param>
		public v_Address(Int32 address_addrid) : base()
		{
			// The argument is the Address_addrid key value.
			Load<v_Address>(address_addrid);
		}

		#region Base Properties
		private Int32 _addrid;

		/// <summary>
		/// Address_addrid
		/// </summary>
		[ColumnMapping("Address_addrid")]
		[KeyColumn]
		public Int32 Address_addrid
		{
			get { return _addrid; }
			set
			{
				if (_addrid != value)
				{
					// Address_addrid is the key column, so changing it also raises
					// KeyValueChanged, unlike the other columns in this class.
					this.KeyValueChanged = true;
					this.Dirty = true;
					_addrid = value;
				}
			}
		}
		private String _street1;

		/// <summary>
		/// Address_street1
		/// </summary>
		[ColumnMapping("Address_street1")]
		public String Address_street1
		{
			get { return _street1; }
			set
			{
				// Each setter marks the record dirty only on a real change. Reassigning the same
				// text leaves Dirty unchanged.
				if (_street1 != value)
				{
					this.Dirty = true;
					_street1 = value;
				}
			}
		}
		private String _city;

		/// <summary>
		/// Address_city
		/// </summary>
		[ColumnMapping("Address_city")]
		public String Address_city
		{
			get { return _city; }
			set
			{
				if (_city != value)
				{
					this.Dirty = true;
					_city = value;
				}
			}
		}
		private String _country;

		/// <summary>
		/// Address_country
		/// </summary>
		[ColumnMapping("Address_country")]
		public String Address_country
		{
			get { return _country; }
			set
			{
				if (_country != value)
				{
					this.Dirty = true;
					_country = value;
				}
			}
		}
		private String _phoneext;

		/// <summary>
		/// Address_phoneext
		/// </summary>
		[ColumnMapping("Address_phoneext")]
		public String Address_phoneext
		{
			get { return _phoneext; }
			set
			{
				if (_phoneext != value)
				{
					this.Dirty = true;
					_phoneext = value;
				}
			}
		}
		private Byte _ptrcount;

		/// <summary>
		/// Address_ptrcount
		/// </summary>
		[ColumnMapping("Address_ptrcount")]
		public Byte Address_ptrcount
		{
			get { return _ptrcount; }
			set
			{
				// The column is held as a Byte, so values are limited to 0 through 255.
				if (_ptrcount != value)
				{
					this.Dirty = true;
					_ptrcount = value;
				}
			}
		}
		private String _state;

		/// <summary>
		/// Address_state
		/// </summary>
		[ColumnMapping("Address_state")]
		public String Address_state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					this.Dirty = true;
					_state = value;
				}
			}
		}
		private String _zipcode;

		/// <summary>
		/// Address_zipcode
		/// </summary>
		[ColumnMapping("Address_zipcode")]
		public String Address_zipcode
		{
			get { return _zipcode; }
			set
			{
				if (_zipcode != value)
				{
					this.Dirty = true;
					_zipcode = value;
				}
			}
		}
		private String _phone;

		/// <summary>
		/// Address_phone
		/// </summary>
		[ColumnMapping("Address_phone")]
		public String Address_phone
		{
			get { return _phone; }
			set
			{
				if (_phone != value)
				{
					this.Dirty = true;
					_phone = value;
				}
			}
		}
		private String _street2;

		/// <summary>
		/// Address_street2
		/// </summary>
		[ColumnMapping("Address_street2")]
		public String Address_street2
		{
			get { return _street2; }
			set
			{
				if (_street2 != value)
				{
					this.Dirty = true;
					_street2 = value;
				}
			}
		}

		/// <summary>
		/// Address_automodifiedtimestamp - this is read-only
		/// </summary>
		[ColumnMapping("Address_automodifiedtimestamp")]
		public DateTime Address_automodifiedtimestamp
		{
			// There is no setter. The value comes from the base class's AutoModifiedTime, so it
			// cannot be assigned through this property.
			get { return AutoModifiedTime; }
		}
		#endregion
	}
}
