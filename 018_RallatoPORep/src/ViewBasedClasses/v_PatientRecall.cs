/*
 * Maps rows of the v_patient_recall view, joining a patient's name with one recall's type,
 * description, due date and provider. Each setter marks the object dirty only when the value
 * changes. No property here is marked AutoNumber or raises KeyValueChanged, and the class has only
 * a parameterless constructor, so it has no way to load itself by id.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// Bound to the v_patient_recall view.
	/// </summary>
	[TableMapping("v_patient_recall")]
	[IgnoreAutoTimestamp]                // Make sure we do not automatically add timestamps to an ad-hoc insert
	public class v_PatientRecall : Persistent
	{
		private int _patient_id;
		private string _last_name;
		private string _first_name;
		private string _recall_type;
		private string _recall_description;
		private DateTime _due_date;
		private string _prov_id;
		private string _provider_last_name;
		private string _provider_first_name;

		/// <summary>
		/// No keyed constructor exists here, unlike the other view classes.
		/// </summary>
		public v_PatientRecall() : base() {}
	
		/// <summary>
		/// This is not a key here: a patient can appear on several recall rows.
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

		[ColumnMapping("Recall_type")]
		public string Recall_type
		{
			get 
			{ 
				return _recall_type;
			}
			set 
			{ 
				if(_recall_type != value)
				{
					base.Dirty = true;
					_recall_type = value;
				}
			}
		}

		[ColumnMapping("Recall_description")]
		public string Recall_description
		{
			get 
			{ 
				return _recall_description;
			}
			set 
			{ 
				if(_recall_description != value)
				{
					base.Dirty = true;
					_recall_description = value;
				}
			}
		}

		/// <summary>
		/// Non-nullable, so before a load the field holds DateTime.MinValue.
		/// </summary>
		[ColumnMapping("Due_date")]
		public DateTime Due_date
		{
			get 
			{ 
				return _due_date;
			}
			set 
			{ 
				if(_due_date != value)
				{
					base.Dirty = true;
					_due_date = value;
				}
			}
		}

		/// <summary>
		/// Holds the provider id as text, like the provider id columns in v_Patient.
		/// </summary>
		[ColumnMapping("Prov_id")]
		public string Prov_id
		{
			get 
			{ 
				return _prov_id;
			}
			set 
			{ 
				if(_prov_id != value)
				{
					base.Dirty = true;
					_prov_id = value;
				}
			}
		}

		[ColumnMapping("Provider_last_name")]
		public string Provider_last_name
		{
			get 
			{ 
				return _provider_last_name;
			}
			set 
			{ 
				if(_provider_last_name != value)
				{
					base.Dirty = true;
					_provider_last_name = value;
				}
			}
		}

		[ColumnMapping("Provider_first_name")]
		public string Provider_first_name
		{
			get 
			{ 
				return _provider_first_name;
			}
			set 
			{ 
				if(_provider_first_name != value)
				{
					base.Dirty = true;
					_provider_first_name = value;
				}
			}
		}

	}
}
