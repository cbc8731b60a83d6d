namespace Rallato.PORep.Finance
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Rallato.Persist;
    using Rallato.Persist.Core;
    using Rallato.Persist.Common;
    using Rallato.Common;
    using Rallato.Common.Finance;

    /// <summary>
    /// Maps a payment from InsTx (that is not an Adjustment) to a DataRecord
    /// </summary>
    [TableMapping("InsPayment_view"),
     DefineFilter(SELBY_PATID, "PatId = ?", "@PatId"),
     DefineFilter(SELBY_CLAIMID, "ClaimId = ?", "@ClaimId"),
     IgnoreAutoTimestamp]
    public class InsPaymentRecord : Persistent
    {
        #region Data members
        /// <summary>
        /// Filter names must match the DefineFilter entries on the class for LoadByFilter and
        /// GetEntities to find them.
        /// </summary>
        const String SELBY_PATID = "SelByPatId";
        const String SELBY_CLAIMID = "SelByClaimId";

        /// <summary>
        /// Raw fixed-width column; BankNumber reads it up to the first zero byte.
        /// </summary>
        [ColumnMapping("banknum")]
        public Byte[] BankNum { get; set; } = new Byte[20];
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor used for creating new records
        /// </summary>
        public InsPaymentRecord() : base()
        {
        }

        /// <summary>
        /// Constructor used for loading existing records
        /// </summary>
        /// <param name="paymentId">Payment Id to load</param>
        public InsPaymentRecord(Int32 paymentId) : base()
        {
            // Loads by the AutoNumber key PaymentId.
            Load<InsPaymentRecord>(paymentId);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the patient id value
        /// </summary>
        [ColumnMapping("PatId")]
        public Int32 PatId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the payment id
        /// </summary>
        [ColumnMapping("PaymentId"), AutoNumber()]
        public Int32 PaymentId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the guarantor id
        /// </summary>
        [ColumnMapping("GuarId")]
        public Int32 GuarId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the claim id
        /// </summary>
        [ColumnMapping("ClaimId")]
        public Int32 ClaimId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the insurance payment type
        /// </summary>
        [ColumnMapping("InsPayType")]
        public EPaymentType InsPayType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date the payment was received
        /// </summary>
        [ColumnMapping("PaymentDate")]
        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the provider the payment is credited to
        /// </summary>
        [ColumnMapping("ProvId")]
        public String ProviderId { get; set; }

        /// <summary>
        /// Gets or sets the date the payment was entered
        /// </summary>
        [ColumnMapping("CreateDate")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets the Family linkage
        /// </summary>
        [ColumnMapping("FamLink")]
        public Int32 FamilyLink
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the amount of money received
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the check number
        /// </summary>
        [ColumnMapping("checknum")]
        public String CheckNumber
        {
            get;
            set;
        }

        public String BankNumber()
        {
            StringBuilder sb = new StringBuilder();
            // Each byte maps to one char directly, so only single-byte Latin-1 values decode as
            // written; all 20 bytes are used when none is zero.
            foreach (Byte letter in BankNum)
            {
                char c = (char)letter;
                if (c == 0x00)
                    break;
                sb.Append(c);
            }
            return sb.ToString();

        }
        #endregion

        #region Static methods

        /// <summary>
        /// Loads a collection of ins payment based on a patient id, using a new connection
        /// </summary>
        /// <param name="patId">Patient Id to load</param>
        /// <returns>Collection of payment records for that patient</returns>
        public static EntityCollection<InsPaymentRecord> LoadByPatId(Int32 patId)
        {
            return EntityCollection<InsPaymentRecord>.LoadByFilter(SELBY_PATID, patId);
        }

        /// <summary>
        /// Loads a collection of ins payment based on a patient id using an existing connection
        /// </summary>
        /// <param name="con">Existing connection</param>
        /// <param name="patId">Patient id to load</param>
        /// <returns>Collection of payment records for that patient</returns>
        public static EntityCollection<InsPaymentRecord> LoadByPatId(Connection con, Int32 patId)
        {
            return EntityCollection<InsPaymentRecord>.LoadByFilter(con, SELBY_PATID, patId);
        }

        /// <summary>
        /// Loads a collection of ins payment based on a claim id and an existing connection
        /// </summary>
        /// <param name="conn">Connection to run the command</param>
        /// <param name="claimId">Claim id to load</param>
        /// <returns>Collection of payment records for that claim</returns>
        public static List<InsPaymentRecord> LoadByClaimId(IConnection conn, Int32 claimId)
        {
            // A connection opened here for a null argument is released before this method returns.
            IConnection useConnection = conn;
            if (conn == null)
                useConnection = Manager.GetNewConnection();

            try
            {
                return useConnection.GetEntities<InsPaymentRecord>(SELBY_CLAIMID, claimId);
            }
            finally
            {
                if (conn == null)
                    useConnection.Dispose();
            }
        }

        #region Static Methods
        /// <summary>
        /// Takes a claim id and returns the total dollar amount of all the payments
        /// associated to that claim.
        /// </summary>
        /// <param name="claimId">The Claim id to query</param>
        /// <returns>Total payment amount</returns>
        public static decimal TotalPaymentsForClaim(Int32 claimId)
        {
            Manager m = new Manager();
            // The connection created here is passed on and disposed before this method returns.
            var con = m.CreateConnection();
            try
            {
                return TotalPaymentsForClaim(con, claimId);
            }
            finally
            {
                con.Dispose();
            }
        }

        /// <summary>
        /// Static function which returns the total for a patient claim
        /// </summary>
        /// <param name="con">Connection to use for the query</param>
        /// <param name="claimId">Claim Id</param>
        /// <returns>Sum of payments for the passed Claim id</returns>
        public static decimal TotalPaymentsForClaim(Connection con, Int32 claimId)
        {            
            // SUM returns NULL when the claim has no payments, which the code below turns into 0.
            string sql = "SELECT SUM(amt) FROM InsPayment_view WHERE claimId = ?";
            SPParamTuple[] spParams = { new SPParamTuple("@claimId", claimId) };
            // This assumes a null scalar arrives as null and a non-null sum arrives as a boxed
            // decimal, since the cast throws for any other type.
            return (Decimal)(con.ExecuteSQLScalarQuery(sql, spParams) ?? 0m);
        }
        #endregion
        #endregion
    }
}
