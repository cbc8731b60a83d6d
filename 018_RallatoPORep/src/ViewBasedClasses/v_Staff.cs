/*
 * Maps rows of the v_staff view to v_Staff objects holding name, work phone, address and two flag
 * values. An instance is either built empty or loaded by a string staff_id, and Staff_id is marked
 * as the key column. Every setter sets Dirty only when the value changes, and Staff_id also sets
 * KeyValueChanged. Automodifiedtimestamp is read-only and comes from the base class.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMapping("v_staff")]
	public class v_Staff : Persistent
	{
		#region Constructors
		public v_Staff() { }
		public v_Staff(String staff_id)
		{
			Load<v_Staff>(staff_id);
		}
		#endregion

		#region Member Data
		private String _staff_id;
		private String _last_name;
		private String _first_name;
		private String _mi;
		private String _suffix;
		private String _work_phone;
		private String _work_phone_ext;
		private String _address_line1;
		private String _address_line2;
		private String _city;
		private String _state;
		private String _zip_code;
		private String _ssn;
		private bool _isnonperson;
		private bool _inactive;
		#endregion

		#region Member Properties

		/// <summary>
		/// The key is a String, so the loading constructor passes a string to Load. A change to the
		/// key sets KeyValueChanged as well as Dirty.
		/// </summary>
		[ColumnMapping("Staff_id"), KeyColumn]
		public String Staff_id
		{
			get { return _staff_id; }
			set
			{
				if (_staff_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_staff_id = value;
				}
			}
		}

		[ColumnMapping("Last_name")]
		public String Last_name
		{
			get { return _last_name; }
			set
			{
				if (_last_name != value)
				{
					Dirty = true;
					_last_name = value;
				}
			}
		}

		[ColumnMapping("First_name")]
		public String First_name
		{
			get { return _first_name; }
			set
			{
				if (_first_name != value)
				{
					Dirty = true;
					_first_name = value;
				}
			}
		}

		[ColumnMapping("Mi")]
		public String Mi
		{
			get { return _mi; }
			set
			{
				if (_mi != value)
				{
					Dirty = true;
					_mi = value;
				}
			}
		}

		/// <summary>
		/// Suffix is bound to the Title column, so the property name differs from the column it
		/// reads and writes. Renaming either one means keeping this mapping in step.
		/// </summary>
		[ColumnMapping("Title")]
		public String Suffix
		{
			get { return _suffix; }
			set
			{
				if (_suffix != value)
				{
					Dirty = true;
					_suffix = value;
				}
			}
		}

		[ColumnMapping("Work_phone")]
		public String Work_phone
		{
			get { return _work_phone; }
			set
			{
				if (_work_phone != value)
				{
					Dirty = true;
					_work_phone = value;
				}
			}
		}

		[ColumnMapping("Work_phone_ext")]
		public String Work_phone_ext
		{
			get { return _work_phone_ext; }
			set
			{
				if (_work_phone_ext != value)
				{
					Dirty = true;
					_work_phone_ext = value;
				}
			}
		}

		[ColumnMapping("address_line1")]
		public String Address_line1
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

		[ColumnMapping("address_line2")]
		public String Address_line2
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

		[ColumnMapping("city")]
		public String City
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

		[ColumnMapping("state")]
		public String State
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

		[ColumnMapping("zip_code")]
		public String Zip_code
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
		/// Stored and compared as a plain string, like the other text properties, with no
		/// formatting applied on set or get.
		/// </summary>
		[ColumnMapping("ssn")]
		public String SSN
		{
			get { return _ssn; }
			set
			{
				if (_ssn != value)
				{
					Dirty = true;
					_ssn = value;
				}
			}
		}

		[ColumnMapping("isnonperson")]
		public bool IsNonPerson
		{
			get { return _isnonperson; }
			set
			{
				if (_isnonperson != value)
				{
					Dirty = true;
					_isnonperson = value;
				}
			}
		}

		/// <summary>
		/// Inactive and IsNonPerson default to false on an instance built with the parameterless
		/// constructor.
		/// </summary>
		[ColumnMapping("Inactive")]
		public bool Inactive
		{
			get { return _inactive; }
			set
			{
				if (_inactive != value)
				{
					Dirty = true;
					_inactive = value;
				}
			}
		}

		/// <summary>
		/// There is no setter or field: the value is the base class's AutoModifiedTime, so this
		/// property never affects Dirty.
		/// </summary>
		[ColumnMapping("automodifiedtimestamp")]
		public DateTime Automodifiedtimestamp
		{
			get { return AutoModifiedTime; }
		}
		#endregion
	}
}
