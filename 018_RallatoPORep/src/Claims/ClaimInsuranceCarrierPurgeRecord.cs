using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common.PORep;

namespace Rallato.PORep.Claims
{
    /// <summary>
    /// Selects claims of type 2 with InsType 0 or 1, sent strictly after the first date, received
    /// on or after the second, whose carrier renews in the given month; parameters bind in that
    /// order.
    /// </summary>
    [DefineFilter(SELECT_BY_DATE_AND_RENEWMONTH, "p.ClaimType = 2  AND p.InsType IN (0,1) AND p.DateSent > ? AND p.DateReceived >= ? AND f.RenewMon = ?", "@DateSent", "@DateRecieved", "@RenewMonth")]
    public class ClaimInsuranceCarrierPurgeRecord : ClaimInsuranceCarrierInfoRecord
    {
        private const string SELECT_BY_DATE_AND_RENEWMONTH = "purgeSelect";


        /// <summary>
        /// Read from InsCarrier via InsId and compared against the renew month filter.
        /// </summary>
        [ForeignColumn("InsCarrier", "RenewMon", "InsId")]
        public int InsCarrierRenewMonth { get; set; }

        [ColumnMapping("InsuredId")]
        public int InsuredId { get; set; }

        /// <summary>Which of the claim's amounts count toward the current insurance year.</summary>
        [Flags]
        public enum BenefitFlags : byte
        {
            BenefitInCurrentYear = 1,
            DeductInCurrentYear = 2
        }

        [ColumnMapping("BenDed")]
        public BenefitFlags BenDeductFlag { get; set; }

        [ColumnMapping("DateSent")]
        public DateTime DateSent { get; set; }

        [ColumnMapping("DateReceived")]
        public DateTime DateReceived { get; set; }

        /// <summary> Gets and sets the total received. </summary>
        /// <value> Returns the total received. </value>
        [ColumnMapping("TotalReceived")]
        public decimal TotalReceived { get; set; }

        /// <summary> Gets and sets the standard deductible. </summary>
        /// <value> Returns the standard deductible. </value>
        [ColumnMapping("StdDed")]
        public decimal StandardDeduct { get; set; }

        /// <summary> Gets and sets the previous deductible. </summary>
        /// <value> Returns the previous deductible. </value>
        [ColumnMapping("PrvDed")]
        public decimal PreviousDeduct { get; set; }

        /// <summary> Gets and sets the other deductible. </summary>
        /// <value> Returns the other deductible. </value>
        [ColumnMapping("OtherDed")]
        public decimal OtherDeduct { get; set; }

        /// <summary>
        /// Arguments map in order to DateSent, DateReceived and RenewMon; a month with no matching
        /// carrier yields an empty collection.
        /// </summary>
        public static EntityCollection<ClaimInsuranceCarrierPurgeRecord> LoadClaimsForInsPurge(Connection con, DateTime startRange, DateTime receivedDate, int renewMonth)
        {
            return EntityCollection<ClaimInsuranceCarrierPurgeRecord>.LoadByFilter(con, SELECT_BY_DATE_AND_RENEWMONTH, startRange, receivedDate, renewMonth);
        }

        /// <summary>
        /// True when this claim has at least one FullProcLog row with CHARTSTATUS 102 dated
        /// strictly before purgeDate.
        /// </summary>
        public bool HasProceduresPriorToPurgeMonth(Connection con, DateTime purgeDate)
        {
            string query = string.Format("SELECT count(*) FROM admin.{0} WHERE CHARTSTATUS = 102 AND procdate < ? AND claimId = ?", "FullProcLog" );
            // The count is cast straight to int, so the scalar must come back as an int.
            return (int) con.ExecuteSQLScalarQuery( query, new SPParamTuple( "@ProcDate", purgeDate ), new SPParamTuple( "@ClaimId", ClaimId ) ) > 0;
        }
    }
}
