using Rallato.Persist.Common;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.Production;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Dao
{
    /// <summary>
    /// A claim's insureds and subscriber details (the claim row; the carriers come from the insured rows).
    /// </summary>
    public class ClaimDao : IClaimDao
    {
        public Claim LoadClaim(IConnection connection, int claimId)
        {
            var rec = connection.GetEntity<ClaimRecord>(claimId);
            if (rec == null || rec.ClaimId == 0)
                return null;
            var insured = rec.InsID == 0 ? null : connection.GetEntity<InsuredRecord>(rec.InsID);
            var other = rec.SecInsuredId == 0 ? null : connection.GetEntity<InsuredRecord>(rec.SecInsuredId);
            return new Claim
            {
                ClaimId = rec.ClaimId,
                PatientId = rec.PatientId,
                ClaimType = rec.Type,
                InsType = rec.InsType,
                InsuredId = rec.InsID,
                CarrierId = insured?.CarrierId ?? 0,
                SubscriberIdNumber = rec.IdNum,
                AssignmentOfBenefits = (rec.SigOnFile & 1) != 0,
                ReleaseOfInformation = (rec.SigOnFile & 2) != 0,
                OtherClaimId = rec.PrimClaimId,
                OtherInsuredId = rec.SecInsuredId,
                OtherCarrierId = other?.CarrierId ?? 0,
                OtherSubscriberId = other?.IdNum,
                OtherInsuredPartyId = rec.SecInsPartyId
            };
        }

        public void Save(IConnection connection, Claim claim)
        {
            var rec = connection.GetEntity<ClaimRecord>(claim.ClaimId);
            if (rec == null || rec.ClaimId == 0)
                return;
            rec.InsID = claim.InsuredId;
            rec.IdNum = claim.SubscriberIdNumber;
            rec.SigOnFile = (byte)((claim.AssignmentOfBenefits ? 1 : 0) | (claim.ReleaseOfInformation ? 2 : 0));
            rec.SecInsuredId = claim.OtherInsuredId;
            rec.SecInsPartyId = claim.OtherInsuredPartyId;
            rec.Update(connection);
        }

        /// <summary>
        /// The secondary claim made from this one takes the claim's other insured as its insured.
        /// </summary>
        public void UpdateSecondaryClaimEstimate(IConnection con, Claim claim)
        {
            if (claim.OtherClaimId == 0)
                return;
            var secondary = con.GetEntity<ClaimRecord>(claim.OtherClaimId);
            if (secondary == null || secondary.ClaimId == 0)
                return;
            secondary.InsID = claim.OtherInsuredId;
            secondary.IdNum = claim.OtherSubscriberId;
            secondary.Update(con);
        }
    }
}
