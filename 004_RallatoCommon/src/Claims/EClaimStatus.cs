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

    }

}
