namespace Rallato.Common.Misc
{
    /// <summary>
    /// Lab case statuses of the appointment book.
    /// </summary>
    public static class MiscEnums
    {
        public enum LabCaseStatus
        {
            Ordered = 1,
            Shipped = 2,
            Received = 3,
            InHouse = 4
        }

        /// <summary>
        /// Status ids of the VALDETIA lab cases (lc_ddxlabcase.statusid).
        /// </summary>
        public enum VALDETIALabCaseStatus
        {
            Sent = 1,
            Panned = 2,
            PannedLocked = 3,
            Hold = 4,
            Delivered = 5,
            SentLocked = 6,
            CalledIn = 7
        }
    }
}
