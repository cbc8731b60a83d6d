/*
 * Maps fulldef rows keyed by the pair DefType and Defid, and declares a named filter, ByType,
 * whose "Deftype = ?" placeholder is bound to @DefType. LoadByType runs that filter to fetch every
 * row of one type. GetDefRecordByDefId then picks a row out of that collection without another
 * query.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common.Progress;

namespace Rallato.PORep
{
	[TableMapping("fulldef")]
	[DefineFilter(ByType, "Deftype = ?", "@DefType")]
	[Obsolete("This record was written for mass export for the Pelnero Setup Wizard, for all other references make a seperate data record.")]
	public class FullDefRecord : Rallato.Persist.Persistent
	{
		/// <summary>
		/// The DefineFilter attribute and LoadByType both use this filter name, so the two must
		/// match.
		/// </summary>
		public const string ByType = "ByType";

	#region property values
		private System.DateTime _automodifiedtimestamp;
		private byte _deftype;
		private byte _defid;
		private string _descript;
	#endregion
	#region constructor/destructor
		/// <summary>
		/// Starts with zero keys and an empty description rather than null, which gives
		/// GetDefRecordByDefId a blank fallback record.
		/// </summary>
		public FullDefRecord()
		{
			_deftype = 0;
			_defid = 0;
			_descript = string.Empty;
		}

		public FullDefRecord(byte defType, byte defid) : base()
		{
			this.Load<FullDefRecord>(defType, defid);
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
				if( _automodifiedtimestamp != value ) 
				{
					Dirty = true;
					_automodifiedtimestamp = value;
				}
			}
		}
		[ColumnMapping("Deftype"), KeyColumn()]
		public byte  DefType
		{
			get
			{
				return _deftype;
			}
			set
			{
				if( _deftype != value ) 
				{
					Dirty = true;
					_deftype = value;
				}
			}
		}

		[ColumnMapping("Defid"), KeyColumn()]
		public byte  Defid
		{
			get
			{
				return _defid;
			}
			set
			{
				if( _defid != value ) 
				{
					Dirty = true;
					_defid = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public string  Descript
		{
			get
			{
				return _descript;
			}
			set
			{
				if( _descript != value ) 
				{
					Dirty = true;
					_descript = value;
				}
			}
		}
	#endregion

		public static EntityCollection<FullDefRecord> LoadByType(EDefType defType)
		{
			return LoadByType(defType, null);
		}

		/// <summary>
		/// A null con is passed straight through to LoadByFilter.
		/// </summary>
		public static EntityCollection<FullDefRecord> LoadByType(EDefType defType, IConnection con)
		{
			return EntityCollection<FullDefRecord>.LoadByFilter(con, ByType, defType);
		}

		/// <summary>
		/// Searches linearly and returns the first row with a matching Defid. With no match or a
		/// null collection it returns a new blank record (Defid 0, empty Descript), never null, so
		/// callers must check its content.
		/// </summary>
		public static FullDefRecord GetDefRecordByDefId(byte defId, EntityCollection<FullDefRecord> collection)
		{
			FullDefRecord fdRecord = new FullDefRecord();
			if (collection != null)
			{
				foreach (FullDefRecord fdr in collection)
				{
					if (fdr.Defid == defId)
					{
						fdRecord = fdr;
						break;
					}
				}
			}
			return fdRecord;
		}//GetDefRecordByDefId
	}
}
