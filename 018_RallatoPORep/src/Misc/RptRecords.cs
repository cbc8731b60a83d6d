/*
 * Three persistent records over the reports table each keep a binary Rptdata column that holds a
 * fixed-layout record. The code converts between the bytes and that record by pinning the byte
 * array and copying with Marshal. ReportApptRecord pairs the column with ApptDodaRec;
 * ReportBasicRecord and ReportRouteSlipRecord pair it with StandardReport_DODA, and
 * ReportBasicRecord can also write a Totals_Doda_rec into the same bytes. Each Get method maps the
 * bytes once and caches the result, so later reads return the cache instead of rereading Rptdata.
 * ReportBasicRecord also loads scheduled reports for a station through a filter that splits
 * Rptstatus into parts.
 */
using System;
using System.Runtime.InteropServices;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	using System;
	using Rallato.Persist;

	[TableMapping("Reports")]
    public class ReportApptRecord : Persistent
    {
        private int _rptid;
        private short _rptstatus;
        private short _rpttype;
        private DateTime _rptdate;
        private string _rptname;
        private string _descript;
        private byte[] _rptdata = null;
        private ApptDodaRec _apptDodaRec;
        private bool _apptDodaRecHasBeenMapped;

        /// <summary>
        /// New records start with RptName "ApptBook", an empty description, DateTime.MinValue as
        /// date and a zero-filled buffer exactly Marshal.SizeOf(ApptDodaRec) bytes long, so
        /// SetDodaRec can write the whole record into it.
        /// </summary>
        public ReportApptRecord()
        {
            _rptid = 0;
            _rptstatus = 0;
            _rpttype = 0;
            _rptdate = DateTime.MinValue;
            _rptname = "ApptBook";
            _descript = string.Empty;
            int length = Marshal.SizeOf(typeof(ApptDodaRec));
            _rptdata = new byte[length];
        }

        /// <summary>
        /// Here the fields are filled only by Load, not by the defaults set in the parameterless
        /// constructor.
        /// </summary>
        public ReportApptRecord(int rptid)
        {
            base.Load<ReportApptRecord>(rptid);
        }

        /// <summary>
        /// The first call pins RptData so the garbage collector cannot move it while PtrToStructure
        /// copies its bytes. The result is cached, and later calls return it without rereading
        /// RptData, even if RptData has been replaced since.
        /// </summary>
        public ApptDodaRec GetCopyOfDodaRec()
        {
            if (!_apptDodaRecHasBeenMapped)
            {
                GCHandle dotNet = GCHandle.Alloc(this.RptData, GCHandleType.Pinned);

                _apptDodaRec = (ApptDodaRec)Marshal.PtrToStructure(dotNet.AddrOfPinnedObject(), typeof(ApptDodaRec));

                // Freeing the handle unpins the array; the copy already made does not depend on
                // it.
                dotNet.Free();
                _apptDodaRecHasBeenMapped = true;
            }

            return _apptDodaRec;
        }

        public void SetDodaRec(ApptDodaRec newDodaRec)
        {
            // The cache and the bytes both receive newDodaRec, so a later GetCopyOfDodaRec returns
            // it whether or not a mapping had already happened.
            _apptDodaRec = newDodaRec;

            // Pinning keeps the array in place while StructureToPtr writes; with fDeleteOld false,
            // nothing in the old bytes is released first.
            GCHandle dotNet = GCHandle.Alloc(RptData, GCHandleType.Pinned);
            // The bytes are written in place into the existing array, so Dirty is raised here.
            Marshal.StructureToPtr(_apptDodaRec, dotNet.AddrOfPinnedObject(), false);
            dotNet.Free();
            base.Dirty = true;
        }

        [ColumnMapping("Rptid"), AutoNumber]
        public int RptId
        {
            get
            {
                return _rptid;
            }
            set
            {
                if (_rptid != value)
                {
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    _rptid = value;
                }
            }
        }

        [ColumnMapping("Rptstatus")]
        public short RptStatus
        {
            get
            {
                return _rptstatus;
            }
            set
            {
                if (_rptstatus != value)
                {
                    base.Dirty = true;
                    _rptstatus = value;
                }
            }
        }

        [ColumnMapping("Rpttype")]
        public short RptType
        {
            get
            {
                return _rpttype;
            }
            set
            {
                if (_rpttype != value)
                {
                    base.Dirty = true;
                    _rpttype = value;
                }
            }
        }

        [ColumnMapping("Rptdate")]
        public DateTime RptDate
        {
            get
            {
                return _rptdate;
            }
            set
            {
                if (_rptdate != value)
                {
                    base.Dirty = true;
                    _rptdate = value;
                }
            }
        }

        [ColumnMapping("Rptname")]
        public string RptName
        {
            get
            {
                return _rptname;
            }
            set
            {
                if (_rptname != value)
                {
                    base.Dirty = true;
                    _rptname = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Descript
        {
            get
            {
                return _descript;
            }
            set
            {
                if (_descript != value)
                {
                    base.Dirty = true;
                    _descript = value;
                }
            }
        }

        [ColumnMapping("Rptdata")]
        public byte[] RptData
        {
            get
            {
                return _rptdata;
            }
            set
            {
                // This compares references, not contents: assigning a different array with equal
                // bytes still raises Dirty, and in-place edits to the same array do not.
                if (_rptdata != value)
                {
                    base.Dirty = true;
                    _rptdata = value;
                }
            }
        }
    }

	/// <summary>
	/// The filter reads Rptstatus as packed parts: the value mod 16 must equal the scheduled
	/// status, the value divided by 256 must equal the station id, and Rpttype must be below the
	/// given limit. Example: Rptstatus 775 gives 775 mod 16 = 7 and floor(775 / 256) = 3, so it
	/// matches status 7 at station 3.
	/// </summary>
	[TableMapping("reports"),
		DefineFilter(LOAD_SCHEDULED_REPORTS, "MOD(RptStatus, 16)=? AND FLOOR(RptStatus/256)=? AND RptType<?",
					"@scheduledStatus",
					"@stationId",
					"@normalReports"
		)
	]
	public class ReportBasicRecord : Persistent
	{
		private int _rptid;
		private short _rptstatus;
		private short _rpttype;
		private DateTime _rptdate;
		private string _rptname = null;
		private string _descript = null;
		private byte[] _rptdata = null;
		internal const string LOAD_SCHEDULED_REPORTS = "LoadScheduledReports";
		public ReportBasicRecord()
		{
			// Sizing the buffer to one StandardReport_DODA lets GetCopyOfDodaRec and SetDodaRec
			// work on a new record before anything is loaded.
			int structSize = Marshal.SizeOf(typeof(StandardReport_DODA));
			_rptdata = new byte[structSize];
			//Clear it
			for (int i = 0; i < structSize; ++i)
			{
				_rptdata[i] = 0;
			}
		}

		private StandardReport_DODA _dodaRec;
		private bool _dodaRecHasBeenMapped;

		public StandardReport_DODA GetCopyOfDodaRec()
		{
			if (!this._dodaRecHasBeenMapped)
			{
				// A request saved with a shorter layout is read as if zero-padded to the full one.
				byte[] data = this.Rptdata;
				// Array.Resize builds a new, longer array, so only the local copy is padded and
				// Rptdata keeps its stored length.
				if (data.Length < Marshal.SizeOf(typeof(StandardReport_DODA)))
					System.Array.Resize(ref data, Marshal.SizeOf(typeof(StandardReport_DODA)));
				GCHandle dotNet = GCHandle.Alloc(data, GCHandleType.Pinned);
				
				this._dodaRec = (StandardReport_DODA) Marshal.PtrToStructure(dotNet.AddrOfPinnedObject(), typeof(StandardReport_DODA));

				dotNet.Free();
				
				// These three overrides apply to the cached copy only; Rptdata keeps its stored
				// values until SetDodaRec writes the record back.
				_dodaRec.Gender = 60;
				_dodaRec.Output_Option = 4;
				_dodaRec.Test_Pattern = 0;
                // Once set, later calls return the cache even after SetTotDodaRec or a new Rptdata
                // array changes the bytes.
                this._dodaRecHasBeenMapped = true;
			}
			
			return _dodaRec;
		}

		/// <summary>
		/// Writes a Totals_Doda_rec over the start of the same Rptdata buffer; the cached
		/// StandardReport_DODA and its mapped flag are left as they are.
		/// </summary>
		public void SetTotDodaRec(Totals_Doda_rec newTotDodaRec)
		{
			GCHandle dotNet = GCHandle.Alloc(this.Rptdata, GCHandleType.Pinned);
          
			Marshal.StructureToPtr(newTotDodaRec, dotNet.AddrOfPinnedObject(), true);
		    dotNet.Free();
			base.Dirty = true;
		}

		/// <summary>
		/// Updates the cache field but not the mapped flag; if no mapping has happened yet, the
		/// next GetCopyOfDodaRec rereads the new bytes and applies its three overrides.
		/// </summary>
		public void SetDodaRec(StandardReport_DODA newDodaRec)
		{
			this._dodaRec = newDodaRec;
			base.Dirty = true;

			GCHandle dotNet = GCHandle.Alloc(this.Rptdata, GCHandleType.Pinned);
          
			Marshal.StructureToPtr(_dodaRec, dotNet.AddrOfPinnedObject(), true);
		    dotNet.Free();
		}

		[ColumnMapping("Rptid"), AutoNumber]
		public int Rptid
		{
			get
			{
				return _rptid;
			}
			set
			{
				if (_rptid != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;
					_rptid = value;
				}
			}
		}

		[ColumnMapping("Rptstatus")]
		public short Rptstatus
		{
			get
			{
				return _rptstatus;
			}
			set
			{
				if (_rptstatus != value)
				{
					base.Dirty = true;
					_rptstatus = value;
				}
			}
		}

		[ColumnMapping("Rpttype")]
		public short Rpttype
		{
			get
			{
				return _rpttype;
			}
			set
			{
				if (_rpttype != value)
				{
					base.Dirty = true;
					_rpttype = value;
				}
			}
		}

		[ColumnMapping("Rptdate")]
		public DateTime Rptdate
		{
			get
			{
				return _rptdate;
			}
			set
			{
				if (_rptdate != value)
				{
					base.Dirty = true;
					_rptdate = value;
				}
			}
		}

		[ColumnMapping("Rptname")]
		public string Rptname
		{
			get
			{
				return _rptname;
			}
			set
			{
				if (_rptname != value)
				{
					base.Dirty = true;
					_rptname = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public string Descript
		{
			get
			{
				return _descript;
			}
			set
			{
				if (_descript != value)
				{
					base.Dirty = true;
					_descript = value;
				}
			}
		}

		[ColumnMapping("Rptdata")]
		public byte[] Rptdata
		{
			get
			{
				return _rptdata;
			}
			set
			{
				if (_rptdata != value)
				{
					base.Dirty = true;
					_rptdata = value;
				}
			}
		}
		public static EntityCollection<ReportBasicRecord> LoadScheduledReports(int stationId)
		{
            return LoadScheduledReports(stationId, null);
		}

        public static EntityCollection<ReportBasicRecord> LoadScheduledReports(int stationId, Connection con)
        {
            // The literals 7, stationId and 4 are bound in order to @scheduledStatus, @stationId
            // and @normalReports.
            return EntityCollection<ReportBasicRecord>.LoadByFilter(con, LOAD_SCHEDULED_REPORTS,
                7,
                stationId,
                4);
        }
    }
		
	/// <summary>
	/// Same column mapping and StandardReport_DODA handling as ReportBasicRecord, with a loading
	/// constructor but without the scheduled-report filter or the totals writer.
	/// </summary>
	[TableMapping("reports")]
	public class ReportRouteSlipRecord : Persistent
	{
		private int _rptid;
		private short _rptstatus;
		private short _rpttype;
		private DateTime _rptdate;
		private string _rptname = null;
		private string _descript = null;
		private byte[] _rptdata = null;

		public ReportRouteSlipRecord()
		{
			int structSize = Marshal.SizeOf(typeof(StandardReport_DODA));
			_rptdata = new byte[structSize];
			//Clear it
			for (int i = 0; i < structSize; ++i)
			{
				_rptdata[i] = 0;
			}
		}
		public ReportRouteSlipRecord(int rptid)
		{
			this.Load<ReportRouteSlipRecord>(rptid);
		}

		private StandardReport_DODA _dodaRec;
		private bool _dodaRecHasBeenMapped;

		public StandardReport_DODA GetCopyOfDodaRec()
		{
			if (!this._dodaRecHasBeenMapped)
			{
				// A request saved with a shorter layout is read as if zero-padded to the full one.
				byte[] data = this.Rptdata;
				if (data.Length < Marshal.SizeOf(typeof(StandardReport_DODA)))
					System.Array.Resize(ref data, Marshal.SizeOf(typeof(StandardReport_DODA)));
				GCHandle dotNet = GCHandle.Alloc(data, GCHandleType.Pinned);
				
				this._dodaRec = (StandardReport_DODA) Marshal.PtrToStructure(dotNet.AddrOfPinnedObject(), typeof(StandardReport_DODA));

				dotNet.Free();
				
				_dodaRec.Gender = 60;
				_dodaRec.Output_Option = 4;
				_dodaRec.Test_Pattern = 0;
                this._dodaRecHasBeenMapped = true;
			}
			
			return _dodaRec;
		}

		/// <summary>
		/// Unlike ReportBasicRecord.SetDodaRec, this does not raise Dirty; the bytes change inside
		/// the same array, so the Rptdata setter's reference check would not raise it either.
		/// </summary>
		public void SetDodaRec(StandardReport_DODA newDodaRec)
		{
			this._dodaRec = newDodaRec;

			GCHandle dotNet = GCHandle.Alloc(this.Rptdata, GCHandleType.Pinned);
          
			Marshal.StructureToPtr(_dodaRec, dotNet.AddrOfPinnedObject(), true);
		    dotNet.Free();
		}

		[ColumnMapping("Rptid"), AutoNumber]
		public int Rptid
		{
			get
			{
				return _rptid;
			}
			set
			{
				if (_rptid != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;
					_rptid = value;
				}
			}
		}

		[ColumnMapping("Rptstatus")]
		public short Rptstatus
		{
			get
			{
				return _rptstatus;
			}
			set
			{
				if (_rptstatus != value)
				{
					base.Dirty = true;
					_rptstatus = value;
				}
			}
		}

		[ColumnMapping("Rpttype")]
		public short Rpttype
		{
			get
			{
				return _rpttype;
			}
			set
			{
				if (_rpttype != value)
				{
					base.Dirty = true;
					_rpttype = value;
				}
			}
		}

		[ColumnMapping("Rptdate")]
		public DateTime Rptdate
		{
			get
			{
				return _rptdate;
			}
			set
			{
				if (_rptdate != value)
				{
					base.Dirty = true;
					_rptdate = value;
				}
			}
		}

		[ColumnMapping("Rptname")]
		public string Rptname
		{
			get
			{
				return _rptname;
			}
			set
			{
				if (_rptname != value)
				{
					base.Dirty = true;
					_rptname = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public string Descript
		{
			get
			{
				return _descript;
			}
			set
			{
				if (_descript != value)
				{
					base.Dirty = true;
					_descript = value;
				}
			}
		}

		[ColumnMapping("Rptdata")]
		public byte[] Rptdata
		{
			get
			{
				return _rptdata;
			}
			set
			{
				if (_rptdata != value)
				{
					base.Dirty = true;
					_rptdata = value;
				}
			}
		}
	}
}
