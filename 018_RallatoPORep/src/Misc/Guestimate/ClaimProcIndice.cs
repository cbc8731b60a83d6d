using System;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// Index entry of a cached claim procedure: its claim, its procedure and its position in the
    /// cached collection. Entries sort by claim id, so BinarySearch finds a claim's run.
    /// </summary>
    public class ClaimProcIndice : IComparable<ClaimProcIndice>
    {
        public int claimId;
        public int claimProcId;
        public int index;

        public int CompareTo(ClaimProcIndice other) => claimId.CompareTo(other.claimId);
    }
}
