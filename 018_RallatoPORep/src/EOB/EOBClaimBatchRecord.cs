/*
 * Maps the EOBClaimBatch table and adds counting and search helpers around it. Property setters
 * raise Dirty only when a value changes, and changing the auto-numbered EOBID also raises
 * KeyValueChanged for the Persistent base. Simple searches go through the filters declared as
 * attributes, with the payor name turned into a LIKE prefix. The skipped and auto-processed
 * searches instead build SQL that joins batches to the EOBClaim table and read the rows directly.
 * All count methods run through the private ExecuteScalar, which uses the caller's connection or
 * opens its own.
 */
using System;
using Rallato.Common.Claims;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.EOB
{
    [TableMapping("EOBClaimBatch")]
    [DefineFilter("ByPayorName", "PayorName LIKE ?", "@PayorName")]
    [DefineFilter("ByPayorNameANDNotProcessed", "PayorName LIKE ? AND Status != 2", "@PayorName")]
    [DefineFilter("ByPayorNameProcessedDate", "PayorName LIKE ? AND (Status = 1 OR (Status = 2 AND CompleteDate >= ?))", "@PayorName", "@CompleteDate")]
    public class EOBClaimBatchRecord : Persistent
    {
        /// <summary>
        /// These three names must match the DefineFilter attributes exactly, because the select
        /// methods pass them to LoadByFilter.
        /// </summary>
        private const string SELBY_PAYORNAME = "ByPayorName";
        private const string SELBY_PAYORNAME_AND_NOTPROCESSED = "ByPayorNameANDNotProcessed";
        private const string SELBY_PAYORNAME_PROCESSED_DATE = "ByPayorNameProcessedDate";

        private int _eOBID;
        private DateTime _receiveDate;
        private string _payorName;
        private string _payorID;
        private decimal _amount;
        private string _refNumber;
        private EEOBPaymentMethodType _method;
        private EEOBTransactionHandlingType _transcode;
        private string _bankNum;
        private DateTime _prodDate;
        private EEOBStatusType _status;
        private DateTime _completeDate;
        private bool _docCenter;
        private int _dCAttachID;
        private string _checkNumber;
        private decimal _fullAmount;

        public EOBClaimBatchRecord() { }

        /// <summary>
        /// Fills this object from the row whose EobId equals the argument, through the base Load.
        /// </summary>
        public EOBClaimBatchRecord(int eOBID) => Load<EOBClaimBatchRecord>(eOBID);

        [ColumnMapping("EobId")]
        [AutoNumber]
        public int EOBID
        {
            get => _eOBID;
            set
            {
                // An assignment of the same value is ignored, so it raises neither Dirty nor
                // KeyValueChanged.
                if (_eOBID != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _eOBID = value;
                }
            }
        }

        [ColumnMapping("ReceiveDate")]
        public DateTime ReceiveDate
        {
            get => _receiveDate;
            set
            {
                if (_receiveDate != value)
                {
                    Dirty = true;
                    _receiveDate = value;
                }
            }
        }

        [ColumnMapping("PayorName")]
        public string PayorName
        {
            get => _payorName;
            set
            {
                if (_payorName != value)
                {
                    Dirty = true;
                    _payorName = value;
                }
            }
        }

        [ColumnMapping("PayorId")]
        public string PayorID
        {
            get => _payorID;
            set
            {
                if (_payorID != value)
                {
                    Dirty = true;
                    _payorID = value;
                }
            }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get => _amount;
            set
            {
                if (_amount != value)
                {
                    Dirty = true;
                    _amount = value;
                }
            }
        }

        [ColumnMapping("RefNum")]
        public string RefNumber
        {
            get => _refNumber;
            set
            {
                if (_refNumber != value)
                {
                    Dirty = true;
                    _refNumber = value;
                }
            }
        }

        [ColumnMapping("Method")]
        public EEOBPaymentMethodType Method
        {
            get => _method;
            set
            {
                if (_method != value)
                {
                    Dirty = true;
                    _method = value;
                }
            }
        }

        [ColumnMapping("TransCode")]
        public EEOBTransactionHandlingType Transcode
        {
            get => _transcode;
            set
            {
                if (_transcode != value)
                {
                    Dirty = true;
                    _transcode = value;
                }
            }
        }

        [ColumnMapping("BankNum")]
        public string BankNum
        {
            get => _bankNum;
            set
            {
                if (_bankNum != value)
                {
                    Dirty = true;
                    _bankNum = value;
                }
            }
        }

        [ColumnMapping("ProdDate")]
        public DateTime ProdDate
        {
            get => _prodDate;
            set
            {
                if (_prodDate != value)
                {
                    Dirty = true;
                    _prodDate = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public EEOBStatusType Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }

        [ColumnMapping("CompleteDate")]
        public DateTime CompleteDate
        {
            get => _completeDate;
            set
            {
                if (_completeDate != value)
                {
                    Dirty = true;
                    _completeDate = value;
                }
            }
        }

        [ColumnMapping("HasDCAttach")]
        public bool DocCenter
        {
            get => _docCenter;
            set
            {
                if (_docCenter != value)
                {
                    Dirty = true;
                    _docCenter = value;
                }
            }
        }

        [ColumnMapping("DCAttachid")]
        public int DCAttachID
        {
            get => _dCAttachID;
            set
            {
                if (_dCAttachID != value)
                {
                    Dirty = true;
                    _dCAttachID = value;
                }
            }
        }

        [ColumnMapping("CheckNumber")]
        public string CheckNumber
        {
            get => _checkNumber;
            set
            {
                if (_checkNumber != value)
                {
                    Dirty = true;
                    _checkNumber = value;
                }
            }
        }

        [ColumnMapping("FullAmount")]
        public decimal FullAmount
        {
            get => _fullAmount;
            set
            {
                if (_fullAmount != value)
                {
                    Dirty = true;
                    _fullAmount = value;
                }
            }
        }

        /// <summary>
        /// Each string field must be non-null and within its limit: payor name 35, payor id 20,
        /// reference number 9, bank number 12, check number 20. The first failing check returns
        /// false, so later fields are not examined.
        /// </summary>
        public bool IsValid()
        {
            // For a null field the lifted comparison null <= 35 yields false, and the negation
            // makes the method return false. A null name therefore fails just as a 36-character
            // one does, while exactly 35 characters passes.
            if (!(_payorName?.Length <= 35))
            {
                return false;
            }

            if (!(_payorID?.Length <= 20))
            {
                return false;
            }

            if (!(_refNumber?.Length <= 9))
            {
                return false;
            }

            if (!(_bankNum?.Length <= 12))
            {
                return false;
            }

            if (!(_checkNumber?.Length <= 20))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts every row in the batch table without a filter, so batches in any status are
        /// included.
        /// </summary>
        public static int NumberOfEOBs(IConnection connection = null)
        {
            string scalarQuery = "SELECT COUNT(*) FROM admin.EOBClaimBatch";


            return ExecuteScalar(scalarQuery, null, connection);
        }

        /// <summary>
        /// The status enum is bound as the single ? parameter, and the result is the number of
        /// batches whose status column equals it.
        /// </summary>
        public static int NumberOfEOBsWithStatus(EEOBStatusType eEOBStatus, IConnection connection = null)
        {
            string scalarQuery = "SELECT COUNT(*) FROM admin.EOBClaimBatch WHERE status = ?";
            SPParamTuple[] parameters =
            {
                new SPParamTuple("@EOBStatus", eEOBStatus)
            };

            return ExecuteScalar(scalarQuery, parameters, connection);
        }

        /// <summary>
        /// Returns true when at least one stored batch already has this reference number, so a
        /// count of 1 or 2 gives true and 0 gives false. The match is by equality, not a LIKE
        /// pattern.
        /// </summary>
        public static bool RefNumberReceived(string RefNumber, IConnection connection = null)
        {
            string scalarQuery = "SELECT COUNT(*) FROM admin.EOBClaimBatch WHERE refnum = ?";
            SPParamTuple[] parameters =
            {
                new SPParamTuple("@REFNum", RefNumber)
            };

            if (ExecuteScalar(scalarQuery, parameters, connection) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts claims, not batches: rows in EOBClaim for this batch id whose eStatus is one of
        /// four statuses written as integer literals into the IN list. Only the batch id is a bound
        /// parameter. With no connection argument, this method always uses a connection created by
        /// ExecuteScalar.
        /// </summary>
        public static bool HasSkippedClaim(int eobId)
        {
            string scalarQuery = "SELECT COUNT(*) FROM admin.EOBClaim" +
                                 string.Format(" WHERE eobid = ? AND eStatus IN ({0}, ", (int)EEOBStatusType.Skipped) +
                                 string.Format("{0}, ", (int)EEOBStatusType.PostMatchProc) +
                                 string.Format("{0}, ", (int)EEOBStatusType.PostNoMatch) +
                                 string.Format("{0})", (int)EEOBStatusType.Hold);

            SPParamTuple[] parameters =
            {
                new SPParamTuple("@eobId", eobId)
            };

            if (ExecuteScalar(scalarQuery, parameters) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name becomes a prefix pattern: passing Del binds Del%, which matches any payor name
        /// that starts with Del. A null name yields just %, which matches any non-null name.
        /// </summary>
        public static EntityCollection<EOBClaimBatchRecord> SelectByPayorName(string PayorName) => EntityCollection<EOBClaimBatchRecord>.LoadByFilter(SELBY_PAYORNAME, $"{PayorName}%");

        /// <summary>
        /// Uses the same prefix pattern as SelectByPayorName and also drops rows whose Status
        /// equals the literal in the filter.
        /// </summary>
        public static EntityCollection<EOBClaimBatchRecord> SelectByPayorNameANDNotProcessed(string PayorName) => EntityCollection<EOBClaimBatchRecord>.LoadByFilter(SELBY_PAYORNAME_AND_NOTPROCESSED, $"{PayorName}%");

        /// <summary>
        /// Binds the prefix pattern and then ProcessedSince, in the order that the filter's two ?
        /// placeholders expect.
        /// </summary>
        public static EntityCollection<EOBClaimBatchRecord> SelectByPayorNameProcessDate(string PayorName, DateTime ProcessedSince) => EntityCollection<EOBClaimBatchRecord>.LoadByFilter(SELBY_PAYORNAME_PROCESSED_DATE, $"{PayorName}%", ProcessedSince);

        /// <summary>
        /// Returns batches with at least one claim in the same four statuses that HasSkippedClaim
        /// counts. DISTINCT reduces a batch with several such claims to a single row. The select
        /// list stops at DCAttachid, so CheckNumber and FullAmount are not read into the returned
        /// records.
        /// </summary>
        public static EntityCollection<EOBClaimBatchRecord> SelectByPayorNameSkippedStatus(string payorName)
        {
            Manager obSky = new Manager();
            Connection con = obSky.CreateConnection();

            string sQL = string.Empty;

            sQL = "SELECT DISTINCT b.EobId, b.ReceiveDate, b.PayorName, b.PayorId, b.Amt, b.RefNum, b.Method, b.TransCode, b.BankNum, b.ProdDate, b.Status, b.CompleteDate, b.HasDCAttach, b.DCAttachid " +
                  "FROM admin.EOBClaimBatch b " +
                  "INNER JOIN admin.eobClaim claim ON claim.eobId = b.EobId";
            // The four status values are inlined as integers, so the payor pattern is the only
            // bound value and fills the one ? placeholder.
            string whereClause =
                 $" WHERE b.PayorName LIKE ? AND claim.eStatus IN ({(int)EEOBStatusType.Skipped}, " +
                 $"{(int)EEOBStatusType.PostMatchProc}, " +
                 $"{(int)EEOBStatusType.PostNoMatch}, " +
                 $"{(int)EEOBStatusType.Hold})";
            sQL += whereClause;

            // The rows the connection reads are wrapped in an EntityCollection, which is empty
            // when nothing matches.
            EntityCollection<EOBClaimBatchRecord> availRecords = EntityCollection<EOBClaimBatchRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<EOBClaimBatchRecord>(sQL, new SPParamTuple("@PayerName", $"{payorName}%")));

            return availRecords;
        }

        /// <summary>
        /// Uses the same join and prefix pattern as SelectByPayorNameSkippedStatus, but a batch
        /// qualifies when any of its claims has the AutoProcessed status.
        /// </summary>
        public static EntityCollection<EOBClaimBatchRecord> SelectByPayorNameAutoProcessed(string payorName)
        {
            Manager obSky = new Manager();
            Connection con = obSky.CreateConnection();

            string sQL = string.Empty;

            sQL = "SELECT DISTINCT b.EobId, b.ReceiveDate, b.PayorName, b.PayorId, b.Amt, b.RefNum, b.Method, b.TransCode, b.BankNum, b.ProdDate, b.Status, b.CompleteDate, b.HasDCAttach, b.DCAttachid " +
                  "FROM admin.EOBClaimBatch b " +
                  "INNER JOIN admin.eobClaim claim ON claim.eobId = b.EobId";
            string whereClause =
                 $" WHERE b.PayorName LIKE ? AND claim.eStatus = {(int)EEOBStatusType.AutoProcessed}";
            sQL += whereClause;

            EntityCollection<EOBClaimBatchRecord> availRecords = EntityCollection<EOBClaimBatchRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<EOBClaimBatchRecord>(sQL, new SPParamTuple("@PayerName", $"{payorName}%")));

            return availRecords;
        }

        /// <summary>
        /// Used by the count methods. When no connection is given, it creates one through a new
        /// Manager. It then runs the query and unboxes the single result as an int, so the query
        /// must return one integer value.
        /// </summary>
        private static int ExecuteScalar(string scalarQuery, SPParamTuple[] parameters, IConnection connection = null)
        {
            IConnection con = connection;

            if (connection == null)
            {
                Manager obSky = new Manager();

                con = obSky.CreateConnection();
            }

            object result = con.ExecuteSQLScalarQuery(scalarQuery, parameters);

            return (int)result;
        }
    }
}
