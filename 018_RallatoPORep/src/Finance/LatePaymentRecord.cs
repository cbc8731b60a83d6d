namespace Rallato.PORep.Finance
{
    using System;
    using Rallato.Persist;
    using Rallato.Persist.Core;

    /// <summary>
    /// Late Payment charge
    /// </summary>
    [TableMapping("Charges_view"),
     IgnoreAutoTimestamp,
     DefineFilter(SELECT_BYPATID, "PatId = ?", "@PatId"),
     ConstantColumnParameter("ChargeClass", (Byte)8)]
    public class LatePaymentRecord : Persistent
    {
        /// <summary>
        /// Must match the DefineFilter name on the class so LoadByPatId resolves the PatId filter.
        /// </summary>
        private const String SELECT_BYPATID = "SelectByPatId";
        #region Constructors

        /// <summary>
        /// Default constructor used for creating new records
        /// </summary>
        public LatePaymentRecord() : base()
        {
        }

        /// <summary>
        /// Constructor used for loading existing records
        /// </summary>
        /// <param name="chargeId">Payment Id to load</param>
        public LatePaymentRecord(Int32 chargeId)
        {
            // Loads by ChargeId, which is the key mapped to PaymentId below.
            Load<LatePaymentRecord>(chargeId);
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
        [ColumnMapping("ChargeId"), AutoNumber()]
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
        /// Gets or sets the date of the charge
        /// </summary>
        [ColumnMapping("ChargeDate")]
        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the amount of money for the charges
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date that this record was created.
        /// </summary>
        [ColumnMapping("CreateDate")]
        public DateTime CreateDate
        {
            get;
            set;
        }
        #endregion
        #region Static methods

        /// <summary>
        /// Loads a collection of late payment charges based on a patient id, using a new connection
        /// </summary>
        /// <param name="patId">Patient Id to load</param>
        /// <returns>Collection of charge records</returns>
        public static EntityCollection<LatePaymentRecord> LoadByPatId(Int32 patId)
        {
            // Yields only late-payment charges for the patient, because the constant ChargeClass
            // parameter applies on top of the PatId filter.
            return EntityCollection<LatePaymentRecord>.LoadByFilter(SELECT_BYPATID, patId);
        }

        /// <summary>
        /// Loads a collection of a late payment based on a patient id using an existing connection
        /// </summary>
        /// <param name="con">Existing connection</param>
        /// <param name="patId">Patient id to load</param>
        /// <returns>Collection of charge records</returns>
        public static EntityCollection<LatePaymentRecord> LoadByPatId(Connection con, Int32 patId)
        {
            return EntityCollection<LatePaymentRecord>.LoadByFilter(con, SELECT_BYPATID, patId);
        }
        #endregion
    }
}
