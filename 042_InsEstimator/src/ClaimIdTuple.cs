/*
 * Pairs a patient id with that patient's claim records; the constructor replaces the empty default
 * list with the one passed in.
 */
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist;

namespace InsEstimator {
    public class ClaimIdTuple {
        public int ClaimPatId { get; }

        public EntityCollection<GuesClaimRecord> ClaimList { get; } = EntityCollection<GuesClaimRecord>.EmptyCollection();

        public ClaimIdTuple(int patId, EntityCollection<GuesClaimRecord> claimList) {
            ClaimPatId = patId;
            ClaimList = claimList;
        }
    }
}
