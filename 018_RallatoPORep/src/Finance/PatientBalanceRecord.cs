using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Stores the breakdown balances per patient.
    /// </summary>
    public class PatientBalanceRecord
        : Persistent
    {        
        /// <summary>
        /// not an entity.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForDelete( IConnection con )
        {
            return false;
        }

        /// <summary>
        /// not an entity.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForInsert( IConnection con )
        {
            return false;
        }

        /// <summary>
        /// not an entity.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForUpdate( IConnection con )
        {
            return false;
        }

        [ColumnMapping("patient_id")]
        public int PatientId
        {
            get; set;
        }
        [ColumnMapping("patient_guid")]
        public string PatientGuid
        {
            get; set;
        }

        [ColumnMapping("balance_0_30_days")]
        public decimal Balance0_30
        {
            get; set;
        }

        [ColumnMapping("balance_31_60_days")]
        public decimal Balance31_60
        {
            get; set;
        }

        [ColumnMapping("balance_61_90_days")]
        public decimal Balance61_90
        {
            get; set;
        }

        [ColumnMapping("balance_91_plus_days")]
        public decimal Balance91Plus
        {
            get; set;
        }

        /// <summary>
        /// Computed, not stored. Example: 100 + 50 + 0 + 25 gives 175.
        /// </summary>
        public decimal TotalBalance
        {
            get
            {
                return Balance0_30 + Balance31_60 + Balance61_90 + Balance91Plus;
            }
        }

        [ColumnMapping("last_payment_date")]
        public DateTime LastPayDate
        {
            get; set;
        }

        [ColumnMapping("last_payment_amount")]
        public decimal LastPayAmount
        {
            get; set;
        }

        /// <summary>
        /// This method uses the stored procedure 
        /// admin.sp_getpatientbalance which returns the result set.
        /// </summary>
        /// <param name="patientGuid"></param>
        /// <returns></returns>
        public static PatientBalanceRecord GetBalance(string patientGuid)
        {
            return GetBalance(patientGuid, null);
        }

        /// <summary>
        /// This method uses the stored procedure 
        /// admin.sp_getpatientbalance which returns the result set.
        /// </summary>
        /// <param name="patientGuid"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static PatientBalanceRecord GetBalance( string patientGuid, IConnection con )
        {
            // Opens a connection only when none is given, and closes and disposes only that one. A
            // caller's connection is left open.
            var c = con ?? Manager.GetNewConnection();
			SPParamTuple param = new SPParamTuple("@patientGuid", patientGuid);

			try
			{
				var retval = c.ExecuteStoredProcSelect<PatientBalanceRecord>("call admin.sp_getpatientbalance( ? ) ", param);

				// Returns null when the procedure returns no rows. Any rows after the first are
				// ignored.
				return retval.Count > 0 ? retval[0] : null;
			}
			finally
			{
				if (con == null)
				{
					c.Close();
					c.Dispose();
				}
			}
        }
    }
}
