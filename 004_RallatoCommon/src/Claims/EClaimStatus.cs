namespace Rallato.Common.Claims
{
    /// <summary>
    /// ReceivedDoNotUse keeps 3 reserved so the number is never reused for a new status.
    /// </summary>
    public enum EClaimStatus : short
    {
        Created=0,
        Sent=1,
        Paid=2,
        ReceivedDoNotUse = 3,

        // The names that Rallato.PORep's record classes use.
        Deposited = 4,
        Closed = 5,
        Suspended = 6,
        Deleted = 7,

        // The names that ClaimsApi (266) uses.
        None = -1
    }

}
