using Rallato.Persist;
using Rallato.Persist.Core;
using System;
using Rallato.Common.Progress;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// Class for communicating between the DPAT and Adapter and performing basic ORM on the FullProcLog table. 
	/// We cannot rely on the procId to work accordingly because the client adapter will be attempting to insert based on its procId and this will
	/// cause conflicts.
	/// </summary>
	[TableMapping("FullProcLog")]
    [DefineFilter("GetProceduresByDateRange", "ChartStatus = 102 AND ProcDate >= ? AND ProcDate <= ?", new string[] { "@ProcDate", "@ProcDate" })]
    [DefineFilter("GetProceduresByCreateDateRange", "ChartStatus = 102 AND CreateDate >= ? AND CreateDate <= ?", new string[] { "@CreateDate", "@CreateDate" })]
    public class DPATProcedureRecord : Persistent, IComparable<DPATProcedureRecord>
	{
		/// <summary>private member variable to hold the PatId properties value</summary>
		private int _patId;
		/// <summary>private member variable to hold the ProcedureId properties value</summary>
		private int _procedureId;
		/// <summary>private member variable to hold the ProviderId properties value</summary>
		private string _providerId;
		/// <summary>private member variable to hold the ChartStatus properties value</summary>
		private EChartStatus _chartStatus;
		/// <summary>private member variable to hold the Date properties value</summary>
		private DateTime _date;
		/// <summary>private member variable to hold the ProcCodeId properties value</summary>
		private int _procCodeId;
		/// <summary>private member variable to hold the CreateDate properties value</summary>
		private DateTime _createDate;
		/// <summary>private member variable to hold the ClaimId properties value</summary>
		private int _claimId;
		/// <summary>private member variable to hold the Amount properties value</summary>
		private decimal _amount;
        /// <summary>public variable to hold the Biling Type properites value (I=Insurance; P=Patient)</summary>
        public byte BillingType;
        /// <summary>public variable to hold the Patient's Name (used for PAT Reporting)</summary>
        public string PatientName;
        /// <summary>public variable to hold the Patient's Phone (used for PAT Reporting)</summary>
        public string Phone;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DPATProcedureRecord()
		{
		}

		/// <summary>
		/// Patient ID
		/// </summary>
        [XMLSingleNode("PatId")]
        [ColumnMapping("PatId")]
		public int PatId
		{
			get { return _patId; }
			set 
			{
				// These setters mark the record dirty on every assignment, whether or not the
				// value changed.
				Dirty = true;
				_patId = value;
			}
		}

		/// <summary>
		/// Internal record id
		/// </summary>
        [XMLSingleNode("ProcedureId")]
        [ColumnMapping("ProcId")]
        [AutoNumber]
		public int ProcedureId
		{
			get { return _procedureId; }
			set 
			{
				// Changing the auto-numbered key also flags KeyValueChanged, so the persistence
				// layer treats it as a key change.
				if (_procedureId != value) 
				{
					KeyValueChanged = true;
					Dirty = true;
					_procedureId = value;
				}
			}
		}

		/// <summary>
		/// Provider Id
		/// </summary>
		[ColumnMapping("ProvId")]
		public string ProviderId
		{
			get { return _providerId; }
			set 
			{
				Dirty = true;
				_providerId = value;
			}
		}
		
		/// <summary>
		/// ChartStatus
		/// </summary>
		/// <remarks>completed, planned, referred, etc.</remarks>
        [XMLSingleNode("ChartStatus")]
        [ColumnMapping("ChartStatus")]
		public EChartStatus ChartStatus
		{
			get { return _chartStatus; }
			set 
			{
				Dirty = true;
				_chartStatus = value;
			}
		}

		/// <summary>
		/// Date
		/// </summary>
        [XMLSingleNode("Date")]
        [ColumnMapping("ProcDate")]
		public DateTime Date
		{
			get { return _date; }
			set 
			{
				Dirty = true;
				_date = value;
			}
		}

		/// <summary>
		/// Foreign Key - ProcCodeField
		/// </summary>
        [XMLSingleNode("ProcCodeId")]
        [ForeignKey("ProcCode", "ProcCodeId")]
        [ColumnMapping("ProcCodeId")]
		public int ProcCodeId
		{
			get { return _procCodeId; }
			set 
			{
				Dirty = true;
				_procCodeId = value;
			}
		}

		/// <summary>
		/// CreateDate
		/// </summary>
        [XMLSingleNode("CreateDate")]
		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return _createDate; }
			set 
			{
				Dirty = true;
				_createDate = value;
			}
		}

		/// <summary>
		/// Claim Id
		/// </summary>
        [XMLSingleNode("ClaimId")]
        [ColumnMapping("ClaimId")]
		public int ClaimId
		{
			get { return _claimId; }
			set 
			{
				Dirty = true;
				_claimId = value;
			}
		}
 
		/// <summary>
		/// Amount
		/// </summary>
        [XMLSingleNode("Amount")]
		[ColumnMapping("Amt")]
		public decimal Amount
		{
			get { return _amount; }
			set 
			{
				Dirty = true;
				_amount = value;
			}
		}
        #region Integration of GetProceduresByDateRange

        /// <summary>
        /// Get completed procedures by procedure date range
        /// </summary>
        /// <param name="con">Connection</param>
        /// <param name="DateFrom"></param>
        /// <param name="DateTo"></param>
        /// <returns></returns>
        public static EntityCollection<DPATProcedureRecord> GetProceduresByDateRange(Connection con, DateTime DateFrom, DateTime DateTo)
        {
            // DateFrom and DateTo bind to the two ProcDate placeholders in that order, so both
            // dates are included in the range.
            return Rallato.Persist.EntityCollection<DPATProcedureRecord>.LoadByFilter(con, "GetProceduresByDateRange", DateFrom, DateTo);
        }

        #endregion

        #region Integration of GetProceduresByCreateDateRange

        /// <summary>
        /// Get completed procedures by create date range
        /// </summary>
        /// <param name="con">Connection</param>
        /// <param name="DateFrom"></param>
        /// <param name="DateTo"></param>
        /// <returns></returns>
        public static EntityCollection<DPATProcedureRecord> GetProceduresByCreateDateRange(Connection con, DateTime DateFrom, DateTime DateTo)
        {
            return Rallato.Persist.EntityCollection<DPATProcedureRecord>.LoadByFilter(con, "GetProceduresByCreateDateRange", DateFrom, DateTo);
        }

        #endregion

        #region IComparable<DPATProcedureRecord> Members

        // Orders by ProcCodeId only. Records with the same code compare equal.
        int IComparable<DPATProcedureRecord>.CompareTo(DPATProcedureRecord other)
        {
            int ret = 0;
            if (this.ProcCodeId > other.ProcCodeId)
            {
                ret = 1;
            }
            else
                if (this.ProcCodeId < other.ProcCodeId)
                {
                    ret = -1;
                }
            return ret;
        }
        #endregion

        #region Obsolete Properties

        // PatientId is an alias: it reads and writes the same value as PatId.
        public int PatientId
        {
            get
            {
                return PatId;
            }
            set
            {
                PatId = value;
            }
        }

        // Payment always reads as 0, and any value assigned to it is discarded.
        public decimal Payment
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        #endregion
    }
}
