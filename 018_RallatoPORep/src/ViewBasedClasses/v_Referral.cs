/*
 * Maps rows of the v_referral view to v_Referral objects holding name, contact, address and
 * email-setting values. An instance is either built empty or loaded by an Int32 ref_id. Each
 * setter compares the new value with the stored one and sets Dirty only on a change, and Ref_id
 * also sets KeyValueChanged. Automodifiedtimestamp is read-only and takes its value from the base
 * class rather than from a field of its own.
 */
using System;

using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMapping("v_referral")]
	public class v_Referral : Persistent
	{
		#region Constructors
		public v_Referral() { }
		/// <summary>
		/// Loads by ref_id, the view's key.
		/// </summary>
		public v_Referral(Int32 ref_id)
		{
			Load<v_Referral>(ref_id);
		}
		#endregion

		#region Member Data
		/// <summary>
		/// Ref_type and Specialty_id are bytes, so they hold only 0 through 255, and a wider
		/// integer needs a cast before it can be assigned.
		/// </summary>
		private byte _ref_type;
		private Int32 _ref_id;
		private String _last_name;
		private String _first_name;
		private String _mi;
		private byte _specialty_id;
		private String _salutation;
		private String _title;
		private String _fax;
		private String _other_phone;
		/// <summary>
		/// The bool members default to false. An instance built with the parameterless constructor
		/// reports Non_person_flag, Send_email and Use_email as false until they are set or loaded.
		/// </summary>
		private bool _non_person_flag;
		private String _email_address1;
		private String _email_address2;
		private String _contact_id;
		private bool _send_email;
		private bool _use_email;
		private String _address_line1;
		private String _address_line2;
		private String _city;
		private String _state;
		private String _zip;
		private String _phone;
		private String _phone_ext;
		private String _note;
		#endregion

		#region Member Properties
		/// <summary>
		/// A change sets KeyValueChanged as well as Dirty.
		/// </summary>
		[ColumnMapping("Ref_type")]
		public byte Ref_type
		{
			get { return _ref_type; }
			set
			{
				if (_ref_type != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_ref_type = value;
				}
			}
		}

		/// <summary>
		/// Ref_id is the AutoNumber column, and like Ref_type above it sets KeyValueChanged as well
		/// as Dirty.
		/// </summary>
		[ColumnMapping("Ref_id"), AutoNumber()]
		public Int32 Ref_id
		{
			get { return _ref_id; }
			set
			{
				if (_ref_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_ref_id = value;
				}
			}
		}

		[ColumnMapping("Last_name")]
		public String Last_name
		{
			get { return _last_name; }
			set
			{
				// The string comparison is by value. Setting Last_name from "abc" to a separately
				// built "abc" leaves Dirty unchanged, but changing null to "" sets it.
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

		[ColumnMapping("Specialty_id")]
		public byte Specialty_id
		{
			get { return _specialty_id; }
			set
			{
				if (_specialty_id != value)
				{
					Dirty = true;
					_specialty_id = value;
				}
			}
		}

		[ColumnMapping("Salutation")]
		public String Salutation
		{
			get { return _salutation; }
			set
			{
				if (_salutation != value)
				{
					Dirty = true;
					_salutation = value;
				}
			}
		}

		[ColumnMapping("Title")]
		public String Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					Dirty = true;
					_title = value;
				}
			}
		}

		[ColumnMapping("Fax")]
		public String Fax
		{
			get { return _fax; }
			set
			{
				if (_fax != value)
				{
					Dirty = true;
					_fax = value;
				}
			}
		}

		[ColumnMapping("Other_phone")]
		public String Other_phone
		{
			get { return _other_phone; }
			set
			{
				if (_other_phone != value)
				{
					Dirty = true;
					_other_phone = value;
				}
			}
		}

		[ColumnMapping("Non_person_flag")]
		public bool Non_person_flag
		{
			get { return _non_person_flag; }
			set
			{
				if (_non_person_flag != value)
				{
					Dirty = true;
					_non_person_flag = value;
				}
			}
		}

		[ColumnMapping("Email_address1")]
		public String Email_address1
		{
			get { return _email_address1; }
			set
			{
				if (_email_address1 != value)
				{
					Dirty = true;
					_email_address1 = value;
				}
			}
		}

		[ColumnMapping("Email_address2")]
		public String Email_address2
		{
			get { return _email_address2; }
			set
			{
				if (_email_address2 != value)
				{
					Dirty = true;
					_email_address2 = value;
				}
			}
		}

		[ColumnMapping("Contact_id")]
		public String Contact_id
		{
			get { return _contact_id; }
			set
			{
				if (_contact_id != value)
				{
					Dirty = true;
					_contact_id = value;
				}
			}
		}

		[ColumnMapping("Send_email")]
		public bool Send_email
		{
			get { return _send_email; }
			set
			{
				if (_send_email != value)
				{
					// Send_email and Use_email are stored separately; neither setter reads or
					// changes the other.
					Dirty = true;
					_send_email = value;
				}
			}
		}

		[ColumnMapping("Use_email")]
		public bool Use_email
		{
			get { return _use_email; }
			set
			{
				if (_use_email != value)
				{
					Dirty = true;
					_use_email = value;
				}
			}
		}

		[ColumnMapping("Address_line1")]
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

		[ColumnMapping("Address_line2")]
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

		[ColumnMapping("City")]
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

		[ColumnMapping("State")]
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

		[ColumnMapping("Zip")]
		public String Zip
		{
			get { return _zip; }
			set
			{
				if (_zip != value)
				{
					Dirty = true;
					_zip = value;
				}
			}
		}

		[ColumnMapping("Phone")]
		public String Phone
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

		[ColumnMapping("Phone_ext")]
		public String Phone_ext
		{
			get { return _phone_ext; }
			set
			{
				if (_phone_ext != value)
				{
					Dirty = true;
					_phone_ext = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public String Note
		{
			get { return _note; }
			set
			{
				if (_note != value)
				{
					Dirty = true;
					_note = value;
				}
			}
		}

		/// <summary>
		/// There is no setter or backing field: the value comes from the base class's
		/// AutoModifiedTime, so reading or using it never marks this object Dirty.
		/// </summary>
		[ColumnMapping("automodifiedtimestamp")]
		public DateTime Automodifiedtimestamp
		{
			get { return AutoModifiedTime; }
		}

		#endregion
	}
}
