/*
 * Maps a row of hhlinkpat_item that links a patient to a health history item. The row holds a
 * status, reported, start and end dates, a note, and critical and popup flags. An unset date is
 * held as the SQL datetime minimum (reported, start) or maximum (end), and the Str properties turn
 * such values into empty text. When Hhitemid is nonzero, Description and Type come from the linked
 * HealthHistItemRecord, loaded lazily and kept in _item. Reading Startdate while it is still at
 * the minimum fills it from the patient record. ToClinicalNoteString joins these values into a
 * tab-indented text block.
 */
namespace Rallato.PORep.HealthHistory {
	using System;
	using System.Data.SqlTypes;
	using Rallato.Persist;
	using Rallato.Persist.Core;
	using Rallato.PORep;
	using Rallato.PORep.FamilyFile;
	using Rallato.Common.Misc;
	using Rallato.Common;

	[TableMapping("hhlinkpat_item")]
	[DefineFilter(SELBY_PAT_HHITEM, "patId = ? AND hhitemid = ?", "@patId", "@HHItemId")]
	[DefineFilter(SELBY_PAT, "patId = ? ", "@patId")]
    public class HealthHistLinkRecord : Persistent {

		private int _linkid; 		
        private int _patid; 		
        private int _hhitemid; 		
        private bool _status; 		
		/// <summary>
		/// The minimum here, and the maximum for the end date, mean "not set"; an end date at the
		/// maximum means the item has no end.
		/// </summary>
		private DateTime _reporteddate = (DateTime)SqlDateTime.MinValue; 
		private DateTime _startdate = (DateTime)SqlDateTime.MinValue; 
		private DateTime _enddate = (DateTime)SqlDateTime.MaxValue; 		
        private string _note;
        private bool _critical;
        private bool _popup;
        private string _description;
        private HHTYPE _type;

		private const string SELBY_PAT_HHITEM = "LoadByPat_HHItem";
		private const string SELBY_PAT = "LoadByPat";

		/// <summary>
		/// Loaded on the first read of Description, Type or Item and never reset, so a later change
		/// to Hhitemid does not reload it.
		/// </summary>
		private HealthHistItemRecord _item;

		public HealthHistLinkRecord() { }

        /// <summary>
        /// Uses the setters, so each value that differs from its default marks the record Dirty.
        /// Status starts true, and the start date stays at the sentinel so it can be filled from
        /// the patient later.
        /// </summary>
        public HealthHistLinkRecord(int patId, int hhId, DateTime reportedDate, bool critical, bool popup, string note)
	    {
		    this.Patid = patId;
		    this.Hhitemid = hhId;
		    this.Status = true;
		    this.Reporteddate = reportedDate;
		    this.Enddate = (DateTime)SqlDateTime.MaxValue;
		    this.Startdate = (DateTime)SqlDateTime.MinValue;           
            this.Critical = critical;
            this.Popup = popup;
		    this.Note = note;
	    }

		[ ColumnMapping("LinkId") ]
		[ AutoNumber ]
		public int		Linkid
		{
			get
			{
				return this._linkid;
			}
			set
			{
				if( this._linkid != value )
				{
					KeyValueChanged = true;
					this.Dirty = true;
					this._linkid = value;
				}
			}
		}
		
		[ ColumnMapping("Patid") ]
		public int		Patid
		{
			get
			{
				return this._patid;
			}
			set
			{
				if( this._patid != value )
				{
					this.Dirty = true;
					this._patid = value;
				}
			}
		}
		
		[ ColumnMapping("Hhitemid") ]
		public int		Hhitemid
		{
			get
			{
				return this._hhitemid;
			}
			set
			{
				if( this._hhitemid != value )
				{
					this.Dirty = true;
					this._hhitemid = value;
				}
			}
		}
		
		[ ColumnMapping("Status") ]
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
		
		[ ColumnMapping("Reporteddate") ]
		public DateTime		Reporteddate
		{
			get
			{
				return this._reporteddate;
			}
			set
			{
				if( this._reporteddate != value )
				{
					this.Dirty = true;
					this._reporteddate = value;
				}
			}
		}

		public string ReporteddateStr
		{
			get
			{
				// Compares with the SQL minimum itself, not with MINDATE, so a reported date at
				// the sentinel is still formatted. Only earlier DateTime values give "".
				return (Reporteddate >= (DateTime)SqlDateTime.MinValue) ? Reporteddate.ToString(RegionSpecificStringGetter.GetDateFormat()) : "";
			}
		}

		[ ColumnMapping("Startdate") ]
		public DateTime		Startdate
		{
			get
			{
				// An unset start date is replaced by the patient's first visit, or by the birth
				// date when no first visit is set, and the record is marked Dirty, so a plain read
				// can change what gets saved. If both patient dates are at the minimum, each read
				// loads the patient again.
				if (this._startdate <= (DateTime)SqlDateTime.MinValue)
				{
					PatientRecord rec = new PatientRecord(Patid);
					if (rec != null)
					{
						Dirty = true;
						if (rec.FirstVisit > (DateTime)SqlDateTime.MinValue) this._startdate = rec.FirstVisit;
						else this._startdate = rec.BirthDate;
					}
				}
				return this._startdate;
			}
			set
			{
				if( this._startdate != value )
				{
					this.Dirty = true;
					this._startdate = value;
				}
			}
		}
		
		public string StartdateStr
		{
			get
			{
				// Only dates strictly between MINDATE and MAXDATE are shown. Reading Startdate
				// here can trigger the patient lookup above.
				if ((Startdate < MAXDATE) && (Startdate > MINDATE)) return Startdate.ToString(RegionSpecificStringGetter.GetDateFormat());
				return "";
			}
		}

		[ ColumnMapping("Enddate") ]
		public DateTime		Enddate
		{
			get
			{
				return this._enddate;
			}
			set
			{
				if( this._enddate != value )
				{
					this.Dirty = true;
					this._enddate = value;
				}
			}
		}
		
		public string EnddateStr
		{
			get
			{
				if ((Enddate < MAXDATE) && (Enddate > MINDATE)) return Enddate.ToString(RegionSpecificStringGetter.GetDateFormat());
				return "";
			}
		}

		[ ColumnMapping("Note") ]
		public string		Note
		{
			get
			{
				return this._note;
			}
			set
			{
				if( this._note != value )
				{
					this.Dirty = true;
					this._note = value;
				}
			}
		}
		
		/// <summary>
		/// Sentinel margins: dates within two years of the SQL maximum or one year of the SQL
		/// minimum count as unset in StartdateStr and EnddateStr.
		/// </summary>
		private readonly DateTime MAXDATE = ((DateTime)SqlDateTime.MaxValue).AddYears(-2);
		private readonly DateTime MINDATE = ((DateTime)SqlDateTime.MinValue).AddYears(1);

        public string Description
        {
            get
            {
                // Hhitemid 0 means no linked item, so the local _description is returned. That
                // field has no ColumnMapping.
                if (Hhitemid == 0)
                {
                    return _description;
                }
                else
                {
                    if(_item==null)
                        _item = new HealthHistItemRecord(Hhitemid);
                    return _item.Description;
                }
            }
            set
            {
                // Affects only what is returned while Hhitemid is 0, and does not mark the record
                // Dirty.
                _description = value;
            }
        }

        public HealthHistItemRecord Item
        {
            get
            {
                // Unlike Description and Type, this loads even when Hhitemid is 0, asking for item
                // id 0.
                if (_item == null) _item = new HealthHistItemRecord(Hhitemid);
                return _item;
            }
        }

        public HHTYPE Type
        {
            get
            {
                if (Hhitemid == 0)
                {
                    return _type;
                }
                else
                {
                    if(_item==null)
                        _item = new HealthHistItemRecord(Hhitemid);
                    return _item.Hhtype;
                }
            }
            set
            {
                // As with Description, this local value is used only while Hhitemid is 0 and does
                // not mark Dirty.
                _type = value;
            }
        }


		public string StatusStr
		{
			get 
			{
				return (this._status) ? "Active" : "Inactive";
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

		/// <summary>
		/// Returns an empty collection rather than null on failure, unlike the HealthHistItemRecord
		/// loaders, so callers can iterate without a null check.
		/// </summary>
		public static EntityCollection<HealthHistLinkRecord> LoadByPat(int patId)
		{
			try
			{
				return EntityCollection<HealthHistLinkRecord>.LoadByFilter(SELBY_PAT, patId);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByPat Exception: " + ex.Message);
			}
			return EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		}
		/// <summary>
		/// Matches the patient and item pair. More than one row can match, so a collection is
		/// returned.
		/// </summary>
		public static EntityCollection<HealthHistLinkRecord> LoadByPat_HHItem(int patId, int hhItemId)
		{
			try
			{
				return EntityCollection<HealthHistLinkRecord>.LoadByFilter(SELBY_PAT_HHITEM, patId, hhItemId);
			}
			catch (Exception ex)
			{
				Console.WriteLine("HealthHistItemRecord.LoadByPat_Type Exception: " + ex.Message);
			}
			return EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		}

		/// <summary>
		/// For clinial note...only gets limited amount of info.
		/// </summary>
		public string ToClinicalNoteString()
		{
			// Example: Description "Asthma", no start or end date and Note "mild" gives
			// "\tAsthma\n\t\tReported Date:<date>\n\t\tNote: mild\n". The reported line is always
			// written, even when its date text is empty.
			string cnote = "";
			cnote += "\t" + Description + "\n";
			cnote += "\t\tReported Date:" + ReporteddateStr + "\n";
			// Reading StartdateStr can fill Startdate from the patient and mark the record Dirty.
			if (StartdateStr.Length > 0)
				cnote += "\t\tStarted Date:" + StartdateStr + "\n";
			if(EnddateStr.Length>0)
				cnote += "\t\tEnd Date:" + EnddateStr + "\n";
			if (Note != null && Note.Length > 0)
				cnote += "\t\tNote: " + Note + "\n";
			return cnote;
		}

	}
}
