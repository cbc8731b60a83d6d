namespace Brivino.TriPos.Api
{
    /// <summary>
    /// The explicit numbers are the wire values, so members must not be renumbered.
    /// </summary>
    public enum MarketCode
    {
        DirectMarketing = 2,
        Retail = 7,
        // The market that the Worldpay core (Brivino.Pos.Worldpay.Core) registers cloud lanes in
        Healthcare
    }
}
