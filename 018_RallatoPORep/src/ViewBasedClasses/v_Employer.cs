/*
 * Represents one v_employers row: an int Employer_id, a name, two address lines, city, state, zip
 * code, phone and a modified timestamp, with auto timestamps ignored by attribute. The int
 * constructor hands the id to the base Load<T>, and the empty one leaves defaults for the caller
 * to fill in. Each setter writes only a changed value and then sets Dirty, and Employer_id's
 * setter also sets KeyValueChanged.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_employers")]
    [IgnoreAutoTimestampAttribute]
	public class v_Employer : Persistent
	{
		#region Constructors and Methods


		public v_Employer()
		{
		}

		public v_Employer(int employer_id)
			 
		{
			// Passes employer_id to Load<T> with this type; the parameter is an int, so ids beyond
			// byte range work here.
			Load<v_Employer>(employer_id);
		}

		#endregion

		#region Define the properties

		/// <summary>
		/// Modified_time_stamp : .
		/// </summary>
		private System.DateTime _modified_time_stamp;

		[ColumnMapping("Modified_time_stamp")]
		public System.DateTime Modified_time_stamp
		{
			get { return _modified_time_stamp; }
			set
			{
				if (_modified_time_stamp != value)
				{
					Dirty = true;
					_modified_time_stamp = value;
				}
			}
		}

		/// <summary>
		/// Employer_id : .
		/// </summary>
		private int _employer_id;

		/// <summary>
		/// Tagged AutoNumber rather than KeyColumn, unlike the byte-keyed classes, yet its setter
		/// still raises KeyValueChanged on a change.
		/// </summary>
		[ColumnMapping("Employer_id")]
		[AutoNumber]
		public int Employer_id
		{
			get { return _employer_id; }
			set
			{
				if (_employer_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_employer_id = value;
				}
			}
		}

		/// <summary>
		/// Employer_name : .
		/// </summary>
		private string _employer_name;

		[ColumnMapping("Employer_name")]
		public string Employer_name
		{
			get { return _employer_name; }
			set
			{
				// String comparison is by content and is case-sensitive, so changing only letter
				// case sets Dirty.
				if (_employer_name != value)
				{
					Dirty = true;
					_employer_name = value;
				}
			}
		}

		/// <summary>
		/// Address_line1 : .
		/// </summary>
		private string _address_line1;

		[ColumnMapping("Address_line1")]
		public string Address_line1
		{
			get { return _address_line1; }
			set
			{
				if (_address_line1 != value)
				{
					Dirty = true;
					_address_line1 = value;
				}
			}
		}

		/// <summary>
		/// Address_line2 : .
		/// </summary>
		private string _address_line2;

		[ColumnMapping("Address_line2")]
		public string Address_line2
		{
			get { return _address_line2; }
			set
			{
				if (_address_line2 != value)
				{
					Dirty = true;
					_address_line2 = value;
				}
			}
		}

		/// <summary>
		/// City : .
		/// </summary>
		private string _city;

		[ColumnMapping("City")]
		public string City
		{
			get { return _city; }
			set
			{
				if (_city != value)
				{
					Dirty = true;
					_city = value;
				}
			}
		}

		/// <summary>
		/// State : .
		/// </summary>
		private string _state;

		[ColumnMapping("State")]
		public string State
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					Dirty = true;
					_state = value;
				}
			}
		}

		/// <summary>
		/// Zip_code : .
		/// </summary>
		private string _zip_code;

		/// <summary>
		/// Held as a string, so leading zeros in a zip code are kept as written.
		/// </summary>
		[ColumnMapping("Zip_code")]
		public string Zip_code
		{
			get { return _zip_code; }
			set
			{
				if (_zip_code != value)
				{
					Dirty = true;
					_zip_code = value;
				}
			}
		}

		/// <summary>
		/// Phone : .
		/// </summary>
		private string _phone;

		/// <summary>
		/// No format check is made: any string, null or empty, is stored as given when it differs
		/// from the current value.
		/// </summary>
		[ColumnMapping("Phone")]
		public string Phone
		{
			get { return _phone; }
			set
			{
				if (_phone != value)
				{
					Dirty = true;
					_phone = value;
				}
			}
		}


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
