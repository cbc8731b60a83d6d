/*
 * Reads a claim's ids for patient, guarantor, insured party and insurance carrier, and pulls in
 * the carrier's flag and company name through InsCarrierId. All properties are plain
 * auto-properties with no Dirty tracking, unlike the hand-written setters elsewhere in this
 * namespace.
 */
using Rallato.Common.PORep;
using Rallato.Persist;

namespace Rallato.PORep.Claims
{
    /// <summary> Provides insurance company information
    /// about a claim
    /// </summary>
    [TableMapping("Claim")]
    public class ClaimInsuranceCarrierInfoRecord : Persistent
    {
        public ClaimInsuranceCarrierInfoRecord()
        { }

        /// <summary>
        /// Loads ClaimInsuranceCarrierInfoRecord
        /// </summary>
        public ClaimInsuranceCarrierInfoRecord(int claimId)
        {
            // The parameterless constructor loads nothing; this one hands claimId to the inherited
            // Load as the sole key value.
            Load<ClaimInsuranceCarrierInfoRecord>(claimId);
        }

        [ColumnMapping("ClaimId"), AutoNumber]
        public int ClaimId { get; set; }

        [ColumnMapping("PatId")]
        public int PatientId { get; set; }

        [ColumnMapping("GuarId")]
        public int GuarantorId { get; set; }

        [ColumnMapping("InsPartyId")]
        public int InsPartyId { get; set; }

        /// <summary>
        /// InsFlag and InsCarrierName below both link on this value, each naming InsId as the
        /// joining column.
        /// </summary>
        [ColumnMapping("InsId")]
        [ForeignKey("InsCarrier", "InsId")]
        public int InsCarrierId { get; set; }

        /// <summary>
        /// Insurance Carrier Flag
        /// </summary>
        [ForeignColumn("InsCarrier", "InsFlag", "InsId")]
        public EInsCarrierFlag InsFlag { get; set; }

        /// <summary>
        /// Insurance Carrier Name
        /// </summary>
        [ForeignColumn("InsCarrier", "InsCoName", "InsId")]
        public string InsCarrierName { get; set; }
    }
}
