/*
 * Maps rows of the v_rx_patient view, each pairing a patient's identity and name columns with one
 * prescription's details. Rx_id is the auto-numbered key, so the int constructor loads by
 * prescription id rather than by patient id. Like the other view classes, each setter marks the
 * object dirty only when the assigned value differs. Only the Rx_id setter also flags a key
 * change.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// Bound to the v_rx_patient view.
	/// </summary>
	[TableMapping("v_rx_patient")]
	[IgnoreAutoTimestamp]            // Make sure we do not automatically add timestamps to an ad-hoc insert
	public class v_PatientPrescriptions : Persistent
	{
		private int _patient_id;
		private string _patient_guid;
		private string _last_name;
		private string _first_name;
		private string _mi;
		private int _rx_id;
		private int _rx_definition_id;
		private DateTime _rx_date;
		private string _provider_id;
		private string _drug_name;
		private string _description;
		private string _dispense;
		private int _refills;
		private string _sig;
		private byte _aswritten;
		private string _note;

		public v_PatientPrescriptions() : base() {}
		/// <summary>
		/// The argument is an Rx_id, the key of this mapping. Passing a patient id here would look
		/// up a prescription with that number instead.
		/// </summary>
		public v_PatientPrescriptions(int rx_id) : base()
		{ 
			base.Load<v_PatientPrescriptions>(rx_id); 
		}

		/// <summary>
		/// This is not the key for this mapping, so its setter raises only Dirty. Many rows can
		/// share one Patient_id.
		/// </summary>
		[ColumnMapping("Patient_id")]
		public int Patient_id
		{
			get 
			{ 
				return _patient_id;
			}
			set 
			{ 
				if(_patient_id != value)
				{
					base.Dirty = true;
					_patient_id = value;
				}
			}
		}

		[ColumnMapping("Patient_guid")]
		public string Patient_guid
		{
			get 
			{ 
				return _patient_guid;
			}
			set 
			{ 
				if(_patient_guid != value)
				{
					base.Dirty = true;
					_patient_guid = value;
				}
			}
		}

		[ColumnMapping("Last_name")]
		public string Last_name
		{
			get 
			{ 
				return _last_name;
			}
			set 
			{ 
				if(_last_name != value)
				{
					base.Dirty = true;
					_last_name = value;
				}
			}
		}

		[ColumnMapping("First_name")]
		public string First_name
		{
			get 
			{ 
				return _first_name;
			}
			set 
			{ 
				if(_first_name != value)
				{
					base.Dirty = true;
					_first_name = value;
				}
			}
		}

		[ColumnMapping("Mi")]
		public string Mi
		{
			get 
			{ 
				return _mi;
			}
			set 
			{ 
				if(_mi != value)
				{
					base.Dirty = true;
					_mi = value;
				}
			}
		}

		/// <summary>
		/// Changing it sets KeyValueChanged as well as Dirty, so the base class treats the row as
		/// having a new identity.
		/// </summary>
		[AutoNumber]
		[ColumnMapping("Rx_id")]
		public int Rx_id
		{
			get 
			{ 
				return _rx_id;
			}
			set 
			{ 
				if(_rx_id != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;
					_rx_id = value;
				}
			}
		}

		[ColumnMapping("Rx_definition_id")]
		public int Rx_definition_id
		{
			get 
			{ 
				return _rx_definition_id;
			}
			set 
			{ 
				if(_rx_definition_id != value)
				{
					base.Dirty = true;
					_rx_definition_id = value;
				}
			}
		}

		[ColumnMapping("Rx_date")]
		public DateTime Rx_date
		{
			get 
			{ 
				return _rx_date;
			}
			set 
			{ 
				if(_rx_date != value)
				{
					base.Dirty = true;
					_rx_date = value;
				}
			}
		}

		[ColumnMapping("Provider_id")]
		public string Provider_id
		{
			get 
			{ 
				return _provider_id;
			}
			set 
			{ 
				if(_provider_id != value)
				{
					base.Dirty = true;
					_provider_id = value;
				}
			}
		}

		[ColumnMapping("Drug_name")]
		public string Drug_name
		{
			get 
			{ 
				return _drug_name;
			}
			set 
			{ 
				if(_drug_name != value)
				{
					base.Dirty = true;
					_drug_name = value;
				}
			}
		}

		[ColumnMapping("Description")]
		public string Description
		{
			get 
			{ 
				return _description;
			}
			set 
			{ 
				if(_description != value)
				{
					base.Dirty = true;
					_description = value;
				}
			}
		}

		[ColumnMapping("Dispense")]
		public string Dispense
		{
			get 
			{ 
				return _dispense;
			}
			set 
			{ 
				if(_dispense != value)
				{
					base.Dirty = true;
					_dispense = value;
				}
			}
		}

		/// <summary>
		/// Unlike Dispense, which is text, Refills is stored as an int.
		/// </summary>
		[ColumnMapping("Refills")]
		public int Refills
		{
			get 
			{ 
				return _refills;
			}
			set 
			{ 
				if(_refills != value)
				{
					base.Dirty = true;
					_refills = value;
				}
			}
		}

		[ColumnMapping("Sig")]
		public string Sig
		{
			get 
			{ 
				return _sig;
			}
			set 
			{ 
				if(_sig != value)
				{
					base.Dirty = true;
					_sig = value;
				}
			}
		}

		/// <summary>
		/// A single byte mapped from the Aswritten column; nothing in this class gives meaning to
		/// its values.
		/// </summary>
		[ColumnMapping("Aswritten")]
		public byte Aswritten
		{
			get 
			{ 
				return _aswritten;
			}
			set 
			{ 
				if(_aswritten != value)
				{
					base.Dirty = true;
					_aswritten = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public string Note
		{
			get 
			{ 
				return _note;
			}
			set 
			{ 
				if(_note != value)
				{
					base.Dirty = true;
					_note = value;
				}
			}
		}

	}
}
