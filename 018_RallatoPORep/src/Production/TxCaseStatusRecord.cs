/*
 * Maps a TxCaseStatus row and selects rows by status, optionally restricted to those modified on
 * or after a date. Every setter flags Dirty only when the value really changes, and only the key
 * setter also flags KeyValueChanged.
 */
using System;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common;

using Rallato.Common.TxPresenter;

namespace Rallato.PORep.Production
{
    /// <summary>Contains data for the current <see cref="ECaseStatus">case status</see>.</summary>
    [TableMapping("TxCaseStatus"), DefineFilter("ByStatus", "Status = ?", "@Status")]
    [DefineFilter("ByStatusAndDate", "Status = ? AND ModifiedDate >= ?", new[] { "@Status", "@ModifiedDate" })]
    public class TxCaseStatusRecord : Persistent
    {
		private const string SELBY_STATUS = "ByStatus";
        private const string SELBY_STATUSDATE = "ByStatusAndDate";
		private int _caseStatusId;
		private int _caseId;
		private DateTime _modifiedDate;
		private ECaseStatus _status;
	
		public TxCaseStatusRecord()
		{}

        public TxCaseStatusRecord(int caseStatusId)
        {
            Load<TxCaseStatusRecord>(caseStatusId);
        }

        // Only this setter sets KeyValueChanged, because CaseStatusId is the AutoNumber key;
        // assigning the same value leaves both flags untouched.
        [ColumnMapping("CaseStatusId"), AutoNumber()]
		public int CaseStatusId
		{
			get{ return _caseStatusId; }
			set 
			{
				if(_caseStatusId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_caseStatusId = value;
				}
			}
		}

		[ColumnMapping("CaseId")]
		public int CaseId
		{
			get{ return _caseId; }
			set 
			{
				if(_caseId != value)
				{
					Dirty = true;
					_caseId = value;
				}
			}
		}

		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get{ return _modifiedDate; }
			set 
			{
				if(_modifiedDate != value)
				{
					Dirty = true;
					_modifiedDate = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public ECaseStatus Status
		{
			get{ return _status; }
			set 
			{
				if(_status != value)
				{
					Dirty = true;
					_status = value;
				}
			}
        }

        public static EntityCollection<TxCaseStatusRecord> SelectByStatus(ECaseStatus Status)
        {
            return EntityCollection<TxCaseStatusRecord>.LoadByFilter(SELBY_STATUS, Status);
        }

        // The arguments are passed in the order Status then modifiedDate, matching the filter's
        // "@Status" and "@ModifiedDate" placeholders. The comparison is >=, so a row modified
        // exactly at modifiedDate is included.
        public static EntityCollection<TxCaseStatusRecord> SelectByStatusAndDate(ECaseStatus Status,
            DateTime modifiedDate)
        {
            return EntityCollection<TxCaseStatusRecord>.LoadByFilter(SELBY_STATUSDATE, Status,
                modifiedDate);
        }
    }
}
