namespace Brivino.TriPos.Api
{
    /// <summary>
    /// The explicit numbers are the wire values, so members must not be renumbered.
    /// </summary>
    public enum MarketCode
    {
        DirectMarketing = 2,
        Retail = 7
    }
}
