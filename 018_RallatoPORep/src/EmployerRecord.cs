/*
 * Maps a row of the Employer table, where several property names differ from their column names
 * (emptype, street1, phoneext, zipcode). Setters set Dirty only on a real change, and the
 * EmployerId setter also sets KeyValueChanged. LoadByEmployerRange uses the class-level
 * AdHocFilter attribute and the RangeStart flag on Name. It passes this type and two bounds to
 * AdhocFilterGenerator and runs the resulting filter on a new connection.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep
{
	[TableMapping("Employer")]
	[AdHocFilter]
	public class EmployerRecord : Rallato.Persist.Persistent
	{

	#region property values
		private short _type;
		private int _employerId;
		private string _name;
		private string _street;
		private string _city;
		private string _country;
		private string _extension;
		private string _state;
		private string _zip;
		private string _phone;
		private string _street2;
	#endregion
	#region constructor/destructor
		public EmployerRecord()
		{
		}

		/// <summary>
		/// Fills this instance from the row with the given employer id through the inherited Load.
		/// </summary>
		public EmployerRecord(int employerId) : base()
		{
			this.Load<EmployerRecord>(employerId);
		}
	#endregion
	#region Copmon Column Zero Properties
	
		[ColumnMapping("emptype")]
		public short  Type
		{
			get
			{
				return _type;
			}
			set
			{
				if( _type != value ) 
				{
					Dirty = true;
					_type = value;
				}
			}
		}

		/// <summary>
		/// The only setter in this record that also sets KeyValueChanged; the AutoNumber attribute
		/// marks this as the numbered id column.
		/// </summary>
		[ColumnMapping("empid"), AutoNumber()]
		public int  EmployerId
		{
			get
			{
				return _employerId;
			}
			set
			{
				if( _employerId != value ) 
				{
					KeyValueChanged = true;
					Dirty = true;
					_employerId = value;
				}
			}
		}

		/// <summary>
		/// EAdhocRangeColumn.RangeStart ties Name to the ad hoc range filter that the AdHocFilter
		/// attribute declares on the class.
		/// </summary>
		[ColumnMapping("Name", EAdhocRangeColumn.RangeStart)]
		public string  Name
		{
			get
			{
				return _name;
			}
			set
			{
				if( _name != value ) 
				{
					Dirty = true;
					_name = value;
				}
			}
		}

		[ColumnMapping("street1")]
		public string  Street
		{
			get
			{
				return _street;
			}
			set
			{
				if( _street != value ) 
				{
					Dirty = true;
					_street = value;
				}
			}
		}

		[ColumnMapping("city")]
		public string  City
		{
			get
			{
				return _city;
			}
			set
			{
				if( _city != value ) 
				{
					Dirty = true;
					_city = value;
				}
			}
		}

		[ColumnMapping("country")]
		public string  Country
		{
			get
			{
				return _country;
			}
			set
			{
				if( _country != value ) 
				{
					Dirty = true;
					_country = value;
				}
			}
		}

		[ColumnMapping("phoneext")]
		public string  Extension
		{
			get
			{
				return _extension;
			}
			set
			{
				if( _extension != value ) 
				{
					Dirty = true;
					_extension = value;
				}
			}
		}

		[ColumnMapping("state")]
		public string  State
		{
			get
			{
				return _state;
			}
			set
			{
				if( _state != value ) 
				{
					Dirty = true;
					_state = value;
				}
			}
		}

		[ColumnMapping("zipcode"), FormatAsZip]
		public string  Zip
		{
			get
			{
				return _zip;
			}
			set
			{
				if( _zip != value ) 
				{
					Dirty = true;
					_zip = value;
				}
			}
		}

		/// <summary>
		/// FormatAsZip and FormatAsPhone are attributes only; these setters store the text exactly
		/// as given.
		/// </summary>
		[ColumnMapping("phone"), FormatAsPhone]
		public string  Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				if( _phone != value ) 
				{
					Dirty = true;
					_phone = value;
				}
			}
		}

		[ColumnMapping("street2")]
		public string  Street2
		{
			get
			{
				return _street2;
			}
			set
			{
				if( _street2 != value ) 
				{
					Dirty = true;
					_street2 = value;
				}
			}
		}
	#endregion

		/// <summary>
		/// Each call opens a new connection from Manager, and both bounds are passed on unchanged.
		/// </summary>
		public static EntityCollection<EmployerRecord> LoadByEmployerRange(string rangeStart, string rangeEnd)
		{
			return Manager.GetNewConnection().GetEntitiesAdHoc<EmployerRecord>(AdhocFilterGenerator.GenerateAdhocFilter_CompleteName(typeof(EmployerRecord), rangeStart, rangeEnd));
		}
	}

}
