namespace Rallato.Common.Claims
{
    /// <summary>
    /// Unprocessed is 0 and processing moves forward through Started to Processed.
    /// </summary>
    public enum EEOBStatusType:byte
    {
        EOBStatusUnprocessed=0,
        EOBStatusStarted,
        EOBStatusProcessed
    }
}
