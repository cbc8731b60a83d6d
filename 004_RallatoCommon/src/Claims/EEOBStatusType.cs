namespace Rallato.Common.Claims
{
    /// <summary>
    /// Unprocessed is 0 and processing moves forward through Started to Processed.
    /// </summary>
    public enum EEOBStatusType:byte
    {
        EOBStatusUnprocessed=0,
        EOBStatusStarted,
        EOBStatusProcessed,

        // The names that Rallato.PORep's record classes use.
        AutoProcessed = 3,
        Hold = 4,
        PostMatchProc = 5,
        PostNoMatch = 6,
        Skipped = 7
    }
}
