namespace Rallato.Data.Insurance
{
	using Rallato.Persist.Common;
	using Rallato.Persist;

	[TableMapping("ins_coverages")]
	[DefineFilter("SelectByPlanId", "PlanId = ?", "@PlanId")]
	public class CoverageRecord : PersistData
	{
		private int _coverageid = 0;
		private int _planid = 0;
		private string _beginproc = null;
		private string _endproc = null;
		private string _description = null;
		private decimal _copayamount = 0;
		private int _coveragepercent = 0;
		private int _deductibleType = 0;
		/// <summary>
		/// Logical columns are held as bytes, not bool.
		/// </summary>
		private byte _preauthreq = 0;
		private byte _outofnetworkflag = 0;
		
		//constructor
		public CoverageRecord() : base()
		{}

		/// <summary>
		/// Name: Coverageid, Type: Integer
		/// </summary>
		[ColumnMapping("Coverageid")]
		[AutoNumber]
		public int Coverageid
		{
			get { return _coverageid; }
			set
			{
				// Assigning the current value returns early, so it never marks the record Dirty.
				if (_coverageid == value) return;
				// Only the auto-numbered key setter raises KeyValueChanged. The other setters
				// raise Dirty alone.
				KeyValueChanged = true;
				Dirty = true;
				_coverageid = value;
			}
		}

		/// <summary>
		/// Name: Planid, Type: Integer
		/// </summary>
		[ColumnMapping("Planid")]
		public int Planid
		{
			get { return _planid; }
			set
			{
				if (_planid == value) return;
				Dirty = true;
				_planid = value;
			}
		}

		/// <summary>
		/// Name: Beginproc, Type: Character
		/// </summary>
		[ColumnMapping("Beginproc")]
		public string Beginproc
		{
			get { return _beginproc; }
			set
			{
				// String == compares by value, and null equals null, so re-assigning null is a
				// no-op.
				if (_beginproc == value) return;
				Dirty = true;
				_beginproc = value;
			}
		}

		/// <summary>
		/// Name: Endproc, Type: Character
		/// </summary>
		[ColumnMapping("Endproc")]
		public string Endproc
		{
			get { return _endproc; }
			set
			{
				if (_endproc == value) return;
				Dirty = true;
				_endproc = value;
			}
		}

		/// <summary>
		/// Name: Description, Type: Character
		/// </summary>
		[ColumnMapping("Description")]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description == value) return;
				Dirty = true;
				_description = value;
			}
		}

		/// <summary>
		/// Name: Copayamount, Type: Currency
		/// </summary>
		[ColumnMapping("Copayamount")]
		public decimal Copayamount
		{
			get { return _copayamount; }
			set
			{
				if (_copayamount == value) return;
				Dirty = true;
				_copayamount = value;
			}
		}

		/// <summary>
		/// Name: Coverage Percent, Type: Integer
		/// </summary>
		[ColumnMapping("Coveragepercent")]
		public int CoveragePercent
		{
			get { return _coveragepercent; }
			set
			{
				if (_coveragepercent == value) return;
				Dirty = true;
				_coveragepercent = value;
			}
		}

		/// <summary>
		/// Name: Deductible Type, Type: Integer
		/// </summary>
		[ColumnMapping("Deductibletype")]
		public int DeductibleType
		{
			get { return _deductibleType; }
			set
			{
				if (_deductibleType == value) return;
				Dirty = true;
				_deductibleType = value;
			}
		}

		/// <summary>
		/// Name: Preauthreq, Type: Logical
		/// </summary>
		[ColumnMapping("Preauthreq")]
		public byte Preauthreq
		{
			get { return _preauthreq; }
			set
			{
				if (_preauthreq == value) return;
				Dirty = true;
				_preauthreq = value;
			}
		}

		/// <summary>
		/// Name: Out of Network, Type: Logical
		/// </summary>
		[ColumnMapping("Outofnetworkflag")]
		public byte Outofnetworkflag
		{
			get { return _outofnetworkflag; }
			set
			{
				if (_outofnetworkflag == value) return;
				Dirty = true;
				_outofnetworkflag = value;
			}
		}

		// Static loader methods
		public static EntityCollection<CoverageRecord> LoadInsCoveragesByPlanId(IConnection con, int insTabId)
		{
			// insTabId is passed as the one argument of the SelectByPlanId filter. The filter name
			// must match the DefineFilter attribute exactly.
			return EntityCollection<CoverageRecord>.LoadByFilter(con, "SelectByPlanId", insTabId);
		}
    }

}
