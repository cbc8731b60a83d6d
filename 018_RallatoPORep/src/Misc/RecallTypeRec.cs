/*
 * Maps rows of the recalltype table, each tied to a patient by Patid, and loads a patient's rows
 * through the ByPatientId filter. Recallid is the key column, not an AutoNumber, and changing it
 * raises KeyValueChanged. Records sort by Name and then by Description, both ignoring case.
 */
using System;

namespace Rallato.PORep.Misc
{
	using System;
	using Rallato.Persist;

	[
	TableMapping("recalltype"),
		DefineFilter("ByPatientId", "Patid = ?", "@Patid")
	]
	public class RecallTypeRec : Persistent, IComparable<RecallTypeRec>
	{
		private short _recallid;
		private int _patid;
		private string _name = null;
		private string _description = null;

		public RecallTypeRec()
		{
		}
		public RecallTypeRec(short recallid)
		{
			this.Load<RecallTypeRec>(recallid);
		}
		[
		ColumnMapping("Recallid"),
		KeyColumn
		]
		public short Recallid
		{
			get
			{
				return _recallid;
			}
			set
			{
				if (_recallid != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;
					_recallid = value;
				}
			}
		}

		[
		ColumnMapping("Patid")
		]
		public int Patid
		{
			get
			{
				return _patid;
			}
			set
			{
				if (_patid != value)
				{
					base.Dirty = true;
					_patid = value;
				}
			}
		}


		[
		ColumnMapping("Name")
		]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					base.Dirty = true;
					_name = value;
				}
			}
		}


		[
		ColumnMapping("descript")
		]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (_description != value)
				{
					base.Dirty = true;
					_description = value;
				}
			}
		}
		public static EntityCollection<RecallTypeRec> LoadByPatientId(int PatId)
		{
			return EntityCollection<RecallTypeRec>.LoadByFilter("ByPatientId", PatId);
		}

		#region IComparable<RecallTypeRec> Members

		/// <summary>
		/// Ordinal and case-insensitive: "Cleaning" and "CLEANING" tie, so Description decides; a
		/// null Name sorts before any non-null one.
		/// </summary>
		public int CompareTo(RecallTypeRec other)
		{
			int result = 0;

			result = string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);

			if (result == 0)
			{
				result = string.Compare(Description, other.Description, StringComparison.OrdinalIgnoreCase);
			}

			return result;
		}

		#endregion
	}
}
