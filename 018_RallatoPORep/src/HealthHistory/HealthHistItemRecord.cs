/*
 * Maps a row of the HHItem table: a health history item definition with a type, active status,
 * critical and popup flags, a questionnaire flag, an old definition id and a description. Setters
 * mark the record Dirty only when the value actually changes. The static loaders run the named
 * filters declared on the class. On any exception they print the message to the console and return
 * null, so callers must check for null. Items sort by Itemid through IComparable, or by
 * description through CompareByDescription.
 */
namespace Rallato.PORep.HealthHistory {
	using System;
	using Rallato.Persist;
	using Rallato.Persist.Core;
	using Rallato.Common.Misc;

	/// <summary>
	/// Rows of one type come back ordered by description. The other filters add no ordering.
	/// </summary>
	[TableMapping("HHItem")]
	[DefineFilter(SELBY_TYPE, "HHtype = ? ORDER BY description", "@HHtype")]
	[DefineFilter(SELBY_ORIG_ID, "olddefid = ?", "@OldDefId")]
	[DefineFilter(SELBY_TYPE_STATUS, "HHtype = ? AND status = ?", "@HHtype", "@Status")]
	[DefineFilter(SELBY_SHOW_QUEST, "Showinquestionaire = ? AND status = ?", "@Showinquestionaire", "@Status")]
	public class HealthHistItemRecord : Persistent, IComparable {

		private int _itemid; 		
        private HHTYPE _hhtype; 		private bool _status; 
        private bool _critical;         private bool _popup;        private bool _showinquestionaire; 		private int _olddefid; 		private string _description; 

		private const string SELBY_TYPE = "LoadByType";
		private const string SELBY_ORIG_ID = "LoadByOriginalId";
		private const string SELBY_TYPE_STATUS = "LoadByTypeStatus";
		private const string SELBY_SHOW_QUEST = "LoadByShowInQuestionary";

		public const int MAX_DESC_LENGTH = 80;

	
		public HealthHistItemRecord() { } 
		
		/// <summary>
		/// Assigns the fields directly, so no change flags are set. Itemid stays 0 until the record
		/// gets its key.
		/// </summary>
		public HealthHistItemRecord(HHTYPE type, string desc, bool status, bool critical, 
                                    bool popup, bool showinques, int origId)
		{
			this._hhtype = type; 					this._status = status; 
            this._critical = critical;					this._popup = popup;			this._showinquestionaire = showinques;
			this._olddefid = origId; 					this._description = desc; 			
		}
		
		public HealthHistItemRecord(Int32 id )
			: this( id, null )
		{ }
		
		/// <summary>
		/// Loads the row whose Itemid equals id, using the given connection.
		/// </summary>
		public HealthHistItemRecord(Int32  id,  Connection  con )
		{
			Load<HealthHistItemRecord>(id  , con );
		}
		
		[ ColumnMapping("Itemid") ]
		[ AutoNumber ]
		public int		Itemid
		{
			get
			{
				return this._itemid;
			}
			set
			{
				// The key setter is the only one that also sets KeyValueChanged.
				if( this._itemid != value )
				{
					KeyValueChanged = true;
					this.Dirty = true;
					this._itemid = value;
				}
			}
		}
		
		[ ColumnMapping("Hhtype") ]
		public HHTYPE		Hhtype
		{
			get 
			{
				return this._hhtype;
			}
			set
			{
				if( this._hhtype != value )
				{
					this.Dirty = true;
					this._hhtype = value;
				}
			}
		}
		
		[ ColumnMapping("Status")]
		public bool		Status
		{
			get 
			{
				return this._status;
			}
			set
			{
				if( this._status != value )
				{
					this.Dirty = true;
					this._status = value;
				}
			}
		}

        [ColumnMapping("Popup")]
        public bool Popup
        {
            get
            {
                return this._popup;
            }
            set
            {
                if (this._popup != value)
                {
                    this.Dirty = true;
                    this._popup = value;
                }
            }
        }

        [ColumnMapping("Critical")]
        public bool Critical
        {
            get
            {
                return this._critical;
            }
            set
            {
                if (this._critical != value)
                {
                    this.Dirty = true;
                    this._critical = value;
                }
            }
        }

		[ ColumnMapping("Showinquestionaire") ]
		public bool		ShowInQuestionaire
		{
			get
			{
				return this._showinquestionaire;
			}
			set
			{
				if( this._showinquestionaire != value )
				{
					this.Dirty = true;
					this._showinquestionaire = value;
				}
			}
		}
		
		[ ColumnMapping("Olddefid") ]
		public int		Olddefid
		{
			get
			{
				return this._olddefid;
			}
			set
			{
				if( this._olddefid != value )
				{
					this.Dirty = true;
					this._olddefid = value;
				}
			}
		}
		
		[ ColumnMapping("Description") ]
		public string		Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if( this._description != value )
				{
					this.Dirty = true;
					this._description = value;
				}
			}
		}
		
		/// <summary>
		/// Returns null rather than an empty collection when the query throws.
		/// </summary>
		public static EntityCollection<HealthHistItemRecord> LoadByType(HHTYPE type)
		{
			try
			{
				return EntityCollection<HealthHistItemRecord>.LoadByFilter(SELBY_TYPE, type);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByType Exception: " + ex.Message);
			}
			return null;
		}
		/// <summary>
		/// Matches both the type and the status. Passing true gives only active items of that type.
		/// </summary>
		public static EntityCollection<HealthHistItemRecord> LoadByType_Status(HHTYPE type,bool status)
		{
			try
			{
				return EntityCollection<HealthHistItemRecord>.LoadByFilter(SELBY_TYPE_STATUS, type, status);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByType Exception: " + ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Matches on olddefid, which is not unique, so the result can hold several items or none.
		/// </summary>
		public static EntityCollection<HealthHistItemRecord> LoadByOriginalId( int id )
		{
			try
			{
				return EntityCollection<HealthHistItemRecord>.LoadByFilter(SELBY_ORIG_ID, id);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByOrigID Exception: " + ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Because one bool fills both parameters, true loads items that are shown and active, and
		/// false loads items that are hidden and inactive.
		/// </summary>
		public static EntityCollection<HealthHistItemRecord> LoadByShowInQuestionaire(Connection con, bool showInQuestionaire)
		{
			try
			{
				return EntityCollection<HealthHistItemRecord>.LoadByFilter(con, SELBY_SHOW_QUEST, showInQuestionaire, showInQuestionaire);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByShowInQuestionaire Exception: " + ex.Message);
			}	
			return null;
		}

		/// <summary>
		/// Orders by Itemid ascending: Itemid 4 compared with 9 gives -1. Passing another type
		/// throws InvalidCastException, and passing null throws when tobj.Itemid is read.
		/// </summary>
		public int CompareTo(object obj)
		{
			HealthHistItemRecord tobj = (HealthHistItemRecord)obj;
			int ret = 0;
			if (this._itemid < tobj.Itemid) ret = -1;
			else if (this._itemid > tobj.Itemid) ret = 1;

			return ret;
		}  

		/// <summary>
		/// Ordinal comparison, so uppercase sorts before lowercase ("Zinc" before "aspirin"), and a
		/// null Description sorts before any other value. It fits List.Sort as a Comparison
		/// delegate.
		/// </summary>
		public static int CompareByDescription(HealthHistItemRecord recX, HealthHistItemRecord recY)
		{
			return String.CompareOrdinal(recX.Description, recY.Description);
		}

		public string StatusStr
		{
			get 
			{
				// Status true reads "Active"; false reads "Inactive".
				return (this._status) ? "Active" : "Inactive";
			}
		}

	}
}
