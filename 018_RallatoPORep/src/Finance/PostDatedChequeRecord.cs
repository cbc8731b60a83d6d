/*
 * Maps rows of the postdate table to PostDatedChequeRecord objects and builds the production
 * totals that TxCaseProduction returns. Each record setter marks the object Dirty only when the
 * value actually changes. LoadPendingCheques reads the server clock and uses it as the cutoff for
 * the pending filter. Each of the three public TxCaseProduction loaders calls its own private
 * builder to get one aggregate SQL statement, runs it on a fresh connection, and returns the first
 * row. If no row comes back, it returns a zeroed instance instead. The builders share one scheme:
 * four SUM(CASE ...) buckets (YTD, MTD, previous MTD, previous day), an optional aging join for
 * billing-type filtering, and a WHERE range wide enough to hold every bucket.
 */
using System;
using System.Collections.Generic;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using XML = Rallato.XMLEngine;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// The single parameter of the PENDING_RECORDS filter is bound to the ChequeDate &lt;= ? test,
    /// so the caller decides the cutoff moment.
    /// </summary>
    [TableMappingAttribute("postdate")]
    [DefineFilter(PENDING_RECORDS, "ChequeDate <= ?", "@ChequeDate")]
    public class PostDatedChequeRecord : Persistent
    {
        /// <summary>
        /// The DefineFilter attribute and LoadPendingCheques both refer to the filter through this
        /// constant, so the two always name the same filter.
        /// </summary>
        private const string PENDING_RECORDS = "SelectPendingRecords";

        private int _chequeId;
        private int _applyToId;
        private DateTime _createDate;
        private DateTime _chequeDate;
        private decimal _chequeAmount;
        private string _chequeNumber;
        private string _banknumber;
        private string _applyToProviderId;
        private int _paymentTypeId;
        private bool _applyToPaymentAgreement;
        private EPaymentAllocationType _paymentAllocationMethod;
        private EPaymentSplitMethod _paymentSplitMethod;

        public PostDatedChequeRecord()
            : base() { }
        /// <summary>
        /// Builds the object for an existing row by loading it through the persistence base class
        /// using chequeId as the key.
        /// </summary>
        public PostDatedChequeRecord(int chequeId)
            : base()
        {
            base.Load<PostDatedChequeRecord>(chequeId);
        }

        /// <summary>
        /// ChequeId is the only setter in this class that raises KeyValueChanged as well as Dirty,
        /// so the persistence layer can tell a key change from an ordinary field edit.
        /// </summary>
        [AutoNumber]
        [ColumnMapping("Chequeid")]
        public int ChequeId
        {
            set
            {
                // The equality guard means assigning the current value again leaves the record
                // clean; every setter in PostDatedChequeRecord follows this pattern.
                if (_chequeId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _chequeId = value;
                }
            }
            get { return _chequeId; }
        }

        /// <summary>
        /// The patient id is stored in the Patid column and declared as a foreign key to
        /// Patient.PatID.
        /// </summary>
        [ForeignKey("Patient", "PatID")]
        [ColumnMapping("Patid")]
        public int ApplyToId
        {
            set
            {
                if (_applyToId != value)
                {
                    Dirty = true;
                    _applyToId = value;
                }
            }
            get { return _applyToId; }

        }

        [ColumnMapping("Createdate")]
        public DateTime CreateDate
        {
            set
            {
                if (_createDate != value)
                {
                    Dirty = true;
                    _createDate = value;
                }
            }
            get { return _createDate; }
        }

        [ColumnMapping("Chequedate")]
        public DateTime ChequeDate
        {
            set
            {
                if (_chequeDate != value)
                {
                    Dirty = true;
                    _chequeDate = value;
                }
            }
            get { return _chequeDate; }
        }

        [ColumnMapping("Chequeamt")]
        public decimal ChequeAmount
        {
            set
            {
                if (_chequeAmount != value)
                {
                    Dirty = true;
                    _chequeAmount = value;
                }
            }
            get { return _chequeAmount; }
        }

        [ColumnMapping("Chequenumber")]
        public string ChequeNumber
        {
            set
            {
                // For strings, != compares values, so null and an empty string count as different
                // and switching between them marks the record Dirty.
                if (_chequeNumber != value)
                {
                    Dirty = true;
                    _chequeNumber = value;
                }
            }
            get { return _chequeNumber; }
        }

        [ColumnMapping("Banknumber")]
        public string BankNumber
        {
            set
            {
                if (_banknumber != value)
                {
                    Dirty = true;
                    _banknumber = value;
                }
            }
            get { return _banknumber; }
        }

        /// <summary>
        /// The provider id is kept as a string, unlike the integer patient and payment type ids.
        /// </summary>
        [ColumnMapping("Provid")]
        public string ApplyToProviderId
        {
            set
            {
                if (_applyToProviderId != value)
                {
                    Dirty = true;
                    _applyToProviderId = value;
                }
            }
            get { return _applyToProviderId; }
        }

        [ColumnMapping("Paytypeid")]
        public int PaymentTypeId
        {
            set
            {
                if (_paymentTypeId != value)
                {
                    Dirty = true;
                    _paymentTypeId = value;
                }
            }
            get { return _paymentTypeId; }
        }

        [ColumnMapping("Applytopmtagmt")]
        public bool ApplyToPaymentAgreement
        {
            set
            {
                if (_applyToPaymentAgreement != value)
                {
                    Dirty = true;
                    _applyToPaymentAgreement = value;
                }
            }
            get { return _applyToPaymentAgreement; }

        }

        /// <summary>
        /// The enum value is persisted through the Allocationmethod column, and the same guard
        /// applies, so only a different enum member marks the record Dirty.
        /// </summary>
        [ColumnMapping("Allocationmethod")]
        public EPaymentAllocationType PaymentAllocationMethod
        {
            set
            {
                if (_paymentAllocationMethod != value)
                {
                    Dirty = true;
                    _paymentAllocationMethod = value;
                }
            }
            get { return _paymentAllocationMethod; }
        }

        [ColumnMapping("Splitmethod")]
        public EPaymentSplitMethod PaymentSplitMethod
        {
            set
            {
                if (_paymentSplitMethod != value)
                {
                    Dirty = true;
                    _paymentSplitMethod = value;
                }
            }
            get { return _paymentSplitMethod; }
        }

        /// <summary>
        /// this method returns all the pending cheques in the database.
        /// </summary>
        /// <returns></returns>
        public static EntityCollection<PostDatedChequeRecord> LoadPendingCheques()
        {
            // The connection opened here is used only to read the server time.
            Manager mgr = new Manager();
            EntityCollection<PostDatedChequeRecord> pc = null;

            using (Connection conn = mgr.CreateConnection())
            {
                // The cutoff comes from the database server clock, not the local machine. For
                // example, a cheque dated 09:00 counts as pending once the server time is 10:00,
                // whatever the client clock says.
                DateTime date = conn.GetServerTime();
                // LoadByFilter gets no connection argument, so the pending query does not run on
                // conn; conn only supplied the date.
                pc = EntityCollection<PostDatedChequeRecord>.LoadByFilter(PENDING_RECORDS, date);
            }
            // pc holds whatever LoadByFilter produced; the connection has already been disposed by
            // the time it is returned.
            return pc;
        }
    }

    /// <summary>
    /// Holds four decimal totals filled from the aliased columns of one aggregate query; the
    /// ColumnMapping names match the SELECT aliases the builders produce.
    /// </summary>
    public class TxCaseProduction : Persistent
    {
        [ColumnMapping("productionYTD")]
        public decimal ProductionYTD { get; set; }

        [ColumnMapping("productionMTD")]
        public decimal ProductionMTD { get; set; }

        [ColumnMapping("productionPrevMTD")]
        public decimal ProductionPrevMTD { get; set; }

        [ColumnMapping("prevDayTotalAmountOfTx")]
        public decimal PrevDayTotalAmountOfTx { get; set; }

        /// <summary>
        /// The explicit zeros are what callers get back when a loader's query returns no row.
        /// </summary>
        public TxCaseProduction()
        {
            ProductionYTD = 0.00M;
            ProductionMTD = 0.00M;
            ProductionPrevMTD = 0.00M;
            PrevDayTotalAmountOfTx = 0.00M;
        }

        /// <summary>
        /// Builds the query that totals proc.amt by procedure date, or by entry date when
        /// useEntryDate is set. It keeps rows whose chartstatus is in the listed set and whose
        /// treatment case status is neither of the two excluded values.
        /// </summary>
        private static string BuildDiagnosedStatement( List<string> ProviderIds, List<int> billingTypes,
                                                        DateTime startDateYTD, DateTime endDateYTD,
                                                        DateTime startDateMTD, DateTime endDateMTD,
                                                        DateTime startDatePrevMTD, DateTime endDatePrevMTD, bool useEntryDate )
        {
            DateTime startDate = startDateYTD;
            DateTime endDate = endDateYTD;
            // The previous-day bucket is the day before the MTD end; for example, an endDateMTD of
            // 15 March gives 14 March.
            DateTime prevDayDate = endDateMTD.AddDays( -1 );
            String BillingTypeSQL = string.Empty;
            // In this builder BillingTypeSQL holds the provider clause and ProviderSQL holds the
            // billing-type clause. Both are appended to the WHERE clause, so the SQL comes out the
            // same either way.
            if ( ProviderIds.Count > 0 )
            {
                BillingTypeSQL = " AND proc.ProvId in " + SQLUtilities.GetProviderString( ProviderIds );
            }

            String ProviderSQL = string.Empty;
            // This clause refers to alias a, which exists only through the aging join that is
            // appended below under the same billingTypes.Count > 0 test.
            if ( billingTypes.Count > 0 )
            {
                ProviderSQL = " AND a.BillingType in " + SQLUtilities.GetInString( billingTypes );
            }

            String JoinMasterSQL = " INNER JOIN admin.aging a ON proc.guarid = a.guarid";

            String retSQL = string.Empty;
            String WHERESQL = string.Empty;

            // The WHERE range must cover every bucket. The start moves back to the previous-month
            // start when that is earlier; for example, a YTD start of 1 March and a previous-MTD
            // start of 1 February give 1 February.
            if ( startDate > startDatePrevMTD )
            {
                startDate = startDatePrevMTD;
            }

            // The end likewise moves forward to the MTD end when that is later than the YTD end,
            // so current-month rows are not filtered out before they are summed.
            if ( endDate < endDateMTD )
            {
                endDate = endDateMTD;
            }
            string dateToUse = "procdate";

            // Entry date replaces procedure date in both the buckets and the WHERE range, so every
            // total switches together.
            if (useEntryDate)
                dateToUse = "createdate";

            // An aggregate with no GROUP BY yields exactly one row. ISNULL turns a SUM over zero
            // matching rows into 0, so an empty period reports 0 rather than NULL.
            retSQL = string.Format( @"select
ISNULL(SUM(CASE WHEN(proc.{6} >= {0} AND proc.{6} <= {1}) THEN proc.amt ELSE 0 END), 0)  AS productionYTD,
ISNULL(SUM(CASE WHEN(proc.{6} >= {2} AND proc.{6} <= {3}) THEN proc.amt ELSE 0 END), 0)  AS productionMTD,
ISNULL(SUM(CASE WHEN(proc.{6} >= {4} AND proc.{6} <= {5}) THEN proc.amt ELSE 0 END), 0)  AS productionPrevMTD,
ISNULL(SUM(CASE WHEN(proc.{6} = {7} ) THEN proc.amt ELSE 0 END), 0)  AS prevDayTotalAmountOfTx
from admin.fullproclog proc
LEFT JOIN admin.txcase t
ON proc.txcaseid = t.txcaseid
LEFT JOIN admin.txcasecase tcc 
ON (tcc.txcaseid1 = t.txcaseid OR tcc.txcaseid2 = t.txcaseid OR tcc.txcaseid3 = t.txcaseid OR tcc.txcaseid4 = t.txcaseid)", 
                                                    SQLUtilities.StringFromDate( startDateYTD ), SQLUtilities.StringFromDate( endDateYTD ),
                                                    SQLUtilities.StringFromDate( startDateMTD ), SQLUtilities.StringFromDate( endDateMTD ),
                                                    SQLUtilities.StringFromDate( startDatePrevMTD ), SQLUtilities.StringFromDate( endDatePrevMTD ),
                                                    dateToUse, SQLUtilities.StringFromDate( prevDayDate ) );
            // The join must be appended before WHERESQL is added, because the statement is built
            // by concatenation and SQL requires joins to come before WHERE.
            if ( billingTypes.Count > 0 )
            {
                retSQL += JoinMasterSQL;
            }
            // if this is a child case, only total the fees for the first appointment (by txcaseid).  recommendedid is only set in child cases.
            WHERESQL = string.Format( " WHERE proc.chartstatus in ( 105,106,107,112 ) AND proc.{2} >= {0} AND proc.{2} <= {1} AND t.status <> 9 AND t.status <> 10",
                                                        SQLUtilities.StringFromDate( startDate ), SQLUtilities.StringFromDate( endDate ), dateToUse );
            // t.status <> 9 is unknown when t is NULL, so procedures with no matching txcase row
            // drop out even though the join is LEFT.
            WHERESQL += " AND ( t.txcaseid = tcc.recommendedid OR tcc.recommendedid is NULL )";

            // The optional provider and billing-type clauses are appended after the fixed
            // conditions, each starting with AND, so either or both may be absent.
            WHERESQL = WHERESQL + BillingTypeSQL + ProviderSQL;

            retSQL += WHERESQL;
            return retSQL;
        }

        /// <summary>
        /// Builds the query that totals procedure amounts by the date their treatment case was
        /// accepted (TxDate) rather than by procedure date. It takes no useEntryDate flag.
        /// </summary>
        private static string BuildTxAcceptedStatement(List<string> ProviderIds, List<int> billingTypes,
                                                        DateTime startDateYTD, DateTime endDateYTD,
                                                        DateTime startDateMTD, DateTime endDateMTD,
                                                        DateTime startDatePrevMTD, DateTime endDatePrevMTD)
        {
            DateTime startDate = startDateYTD;
            DateTime endDate = endDateYTD;
            DateTime prevDayDate = endDateMTD.AddDays( -1 );
            String BillingTypeSQL = string.Empty;
            if ( ProviderIds.Count > 0 )
            {
                BillingTypeSQL = " AND proc.ProvId in " + SQLUtilities.GetProviderString( ProviderIds );
            }

            String ProviderSQL = string.Empty;
            if ( billingTypes.Count > 0 )
            {
                ProviderSQL = " AND a.BillingType in " + SQLUtilities.GetInString( billingTypes );
            }

            String JoinMasterSQL = " INNER JOIN admin.aging a ON proc.guarid = a.guarid";

            String retSQL = string.Empty;
            String WHERESQL = string.Empty;

            if ( startDate > startDatePrevMTD )
            {
                startDate = startDatePrevMTD;
            }

            if ( endDate < endDateMTD )
            {
                endDate = endDateMTD;
            }

            // The derived table keeps, for each case, only status rows whose automodifiedtimestamp
            // equals that case's latest one and whose status is 8. It then takes the earliest
            // modifieddate as TxDate, so a case qualifies only when its most recent status row is
            // 8.
            retSQL = string.Format( @"select
ISNULL(SUM(CASE WHEN(TxDate >= {0} AND TxDate <= {1}) THEN proc.amt ELSE 0 END), 0)  AS productionYTD,
ISNULL(SUM(CASE WHEN(TxDate >= {2} AND TxDate <= {3}) THEN proc.amt ELSE 0 END), 0)  AS productionMTD,
ISNULL(SUM(CASE WHEN(TxDate >= {4} AND TxDate <= {5}) THEN proc.amt ELSE 0 END), 0)  AS productionPrevMTD,
ISNULL(SUM(CASE WHEN(TxDate >= {6} AND TxDate <= {6}) THEN proc.amt ELSE 0 END), 0)  AS PrevDayTotalAmountOfTx
from admin.fullproclog proc
LEFT JOIN ( SELECT caseid AS txcaseid, MIN( modifieddate ) AS TxDate FROM admin.txcasestatus as t1 WHERE (automodifiedtimestamp = (SELECT max(automodifiedtimestamp) as myTimestamp FROM admin.txcasestatus as t2 WHERE t1.caseid = t2.caseid)) and status = 8 group by caseid ) AS tx
ON tx.txcaseid = proc.txcaseid",
                                                    SQLUtilities.StringFromDate( startDateYTD ), SQLUtilities.StringFromDate( endDateYTD ),
                                                    SQLUtilities.StringFromDate( startDateMTD ), SQLUtilities.StringFromDate( endDateMTD ),
                                                    SQLUtilities.StringFromDate( startDatePrevMTD ), SQLUtilities.StringFromDate( endDatePrevMTD ), SQLUtilities.StringFromDate( prevDayDate ) );
            if ( billingTypes.Count > 0 )
            {
                retSQL += JoinMasterSQL;
            }

            // Procedures without a qualifying case have NULL txdate, which fails both range tests,
            // so they are excluded.
            WHERESQL = string.Format( " WHERE proc.chartstatus in ( 105,106,107,112 )  AND tx.txdate >= {0} AND tx.txdate <= {1}",
                                                      SQLUtilities.StringFromDate( startDate ), SQLUtilities.StringFromDate( endDate ) );
            WHERESQL = WHERESQL + BillingTypeSQL + ProviderSQL;

            retSQL += WHERESQL;
            return retSQL;
        }

        /// <summary>
        /// Runs the diagnosed-production query. useEntryDate chooses between procedure date and
        /// entry date.
        /// </summary>
        public static TxCaseProduction LoadProductionForRange( List<string> ProviderIds, List<int> billingTypes,
                                                        DateTime startDateYTD, DateTime endDateYTD,
                                                        DateTime startDateMTD, DateTime endDateMTD,
                                                        DateTime startDatePrevMTD, DateTime endDatePrevMTD,
                                                        bool useEntryDate)
        {

            TxCaseProduction ret = new TxCaseProduction();
            using ( Connection conn = Manager.GetNewConnection() )
            {
                List<TxCaseProduction> retList = conn.ExecuteSQLQuerySelect<TxCaseProduction>( BuildDiagnosedStatement( ProviderIds, billingTypes,
                                                                                                                         startDateYTD, endDateYTD,
                                                                                                                         startDateMTD, endDateMTD,
                                                                                                                         startDatePrevMTD, endDatePrevMTD, useEntryDate ) );

                // If the query returns no row, the zeroed object from the constructor is returned,
                // so callers never receive null.
                if ( retList.Count > 0 )
                {
                    ret = retList[0];
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs the accepted-treatment query. Every bucket is measured against case acceptance
        /// dates, so there is no entry-date option.
        /// </summary>
        public static TxCaseProduction LoadAcceptedForRange( List<string> ProviderIds, List<int> billingTypes,
                                                       DateTime startDateYTD, DateTime endDateYTD,
                                                       DateTime startDateMTD, DateTime endDateMTD,
                                                       DateTime startDatePrevMTD, DateTime endDatePrevMTD )
        {

            TxCaseProduction ret = new TxCaseProduction();
            using ( Connection conn = Manager.GetNewConnection() )
            {
                List<TxCaseProduction> retList = conn.ExecuteSQLQuerySelect<TxCaseProduction>( BuildTxAcceptedStatement( ProviderIds, billingTypes,
                                                                                                                         startDateYTD, endDateYTD,
                                                                                                                         startDateMTD, endDateMTD,
                                                                                                                         startDatePrevMTD, endDatePrevMTD) );

                if ( retList.Count > 0 )
                {
                    ret = retList[0];
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets its connection from a new Manager instance rather than Manager.GetNewConnection,
        /// but otherwise follows the same run-and-take-first-row pattern as the other loaders.
        /// </summary>
        public static TxCaseProduction LoadCompltedAcceptedForRange( List<string> ProviderIds, List<int> billingTypes,
                                                                     DateTime startDateYTD, DateTime endDateYTD, DateTime startDateMTD,
                                                                     DateTime endDateMTD, DateTime startDatePrevMTD, DateTime endDatePrevMTD,
                                                                     bool useEntryDate )
        {
            TxCaseProduction ret = new TxCaseProduction();
            Manager manager = new Manager();
            using ( Connection conn = manager.CreateConnection() )
            {
                List<TxCaseProduction> retList = conn.ExecuteSQLQuerySelect<TxCaseProduction>( BuildCompletedAcceptedStatement( ProviderIds, billingTypes, startDateYTD, endDateYTD, startDateMTD,
                                                                                                                               endDateMTD, startDatePrevMTD, endDatePrevMTD, useEntryDate ) );

                if ( retList.Count > 0 )
                {
                    ret = retList[0];
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the query for procedures with chartstatus 102 whose case has a status 8 row. It
        /// buckets their amounts by InvalidAsOfFlagsTpDate, not by procedure or acceptance date.
        /// </summary>
        private static string BuildCompletedAcceptedStatement( List<string> ProviderIds, List<int> billingTypes,
                                                        DateTime startDateYTD, DateTime endDateYTD,
                                                        DateTime startDateMTD, DateTime endDateMTD,
                                                        DateTime startDatePrevMTD, DateTime endDatePrevMTD, bool useEntryDate )
        {
            DateTime startDate = startDateYTD;
            DateTime endDate = endDateYTD;

            DateTime prevDayDate = endDateMTD.AddDays( -1 );
            
            if ( startDate > startDatePrevMTD )
            {
                startDate = startDatePrevMTD;
            }
            
            if ( endDate < endDateMTD )
            {
                endDate = endDateMTD;
            }
            
            String ProviderSQL = string.Empty;
            if ( ProviderIds.Count > 0 )
            {
                ProviderSQL = " AND proc.ProvId in " + SQLUtilities.GetProviderString( ProviderIds );
            }

            String BillingTypeSQL = string.Empty;
            if ( billingTypes.Count > 0 )
            {
                BillingTypeSQL = " AND a.BillingType in " + SQLUtilities.GetInString( billingTypes );
            }

            String JoinMasterSQL = " INNER JOIN admin.aging a ON proc.guarid = a.guarid";

            String retSQL = string.Empty;
            String WHERESQL = string.Empty;

            // Unlike the accepted query, this derived table takes the earliest status 8 date for a
            // case regardless of later status rows; it serves here only to require that such a row
            // exists.
            retSQL = string.Format( @"select
ISNULL(SUM(CASE WHEN(proc.InvalidAsOfFlagsTpDate >= {0} AND proc.InvalidAsOfFlagsTpDate <= {1}) THEN proc.amt ELSE 0 END), 0)  AS productionYTD, 
ISNULL(SUM(CASE WHEN(proc.InvalidAsOfFlagsTpDate >= {2} AND proc.InvalidAsOfFlagsTpDate <= {3}) THEN proc.amt ELSE 0 END), 0)  AS productionMTD, 
ISNULL(SUM(CASE WHEN(proc.InvalidAsOfFlagsTpDate >= {4} AND proc.InvalidAsOfFlagsTpDate <= {5}) THEN proc.amt ELSE 0 END), 0)  AS productionPrevMTD,
ISNULL(SUM(CASE WHEN(proc.InvalidAsOfFlagsTpDate >= {6} AND proc.InvalidAsOfFlagsTpDate <= {6}) THEN proc.amt ELSE 0 END), 0)  AS prevDayTotalAmountOfTx
from admin.fullproclog proc 
LEFT JOIN ( select caseid AS txcaseid, MIN( modifieddate ) AS TxDate FROM admin.txcasestatus WHERE status = 8 GROUP BY caseid ) AS tx 
ON tx.txcaseid = proc.txcaseid", SQLUtilities.StringFromDate( startDateYTD ),
                                                                SQLUtilities.StringFromDate( endDateYTD ),
                                                                SQLUtilities.StringFromDate( startDateMTD ),
                                                                SQLUtilities.StringFromDate( endDateMTD ),
                                                                SQLUtilities.StringFromDate( startDatePrevMTD ),
                                                                SQLUtilities.StringFromDate( endDatePrevMTD ),
                                                                SQLUtilities.StringFromDate( prevDayDate ) );
            if ( billingTypes.Count > 0 )
            {
                retSQL += JoinMasterSQL;
            }
            // In this builder dateToUse appears only in the WHERE clause; the bucket boundaries
            // always use InvalidAsOfFlagsTpDate.
            string dateToUse = "procdate";
            if (useEntryDate)
                dateToUse = "createdate";

            // A row qualifies only when its procedure or entry date falls after the day LAST_DAY
            // returns for its InvalidAsOfFlagsTpDate. Its InvalidAsOfFlagsTpDate must also lie
            // inside the widened range computed above.
            WHERESQL = string.Format( @" WHERE proc.chartstatus = 102 AND tx.txcaseid = proc.txcaseid AND 
proc.{2} > (SELECT LAST_DAY(proc.InvalidAsOfFlagsTpDate)) AND 
proc.InvalidAsOfFlagsTpDate >= {0} AND proc.InvalidAsOfFlagsTpDate <= {1}", 
                            SQLUtilities.StringFromDate( startDate ), SQLUtilities.StringFromDate( endDate ), dateToUse );
            WHERESQL = WHERESQL + BillingTypeSQL + ProviderSQL;

            retSQL += WHERESQL;
            return retSQL;
        }
    }
}
