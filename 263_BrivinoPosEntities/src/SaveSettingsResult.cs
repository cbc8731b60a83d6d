namespace Brivino.Pos.Entities
{
    public enum SaveSettingsResult
    {
        /// <summary>
        /// NotSaved is 0, so a default result reports failure.
        /// </summary>
        NotSaved = 0,
        Saved,

        // Names that the POS core (Brivino.Pos.Core) uses
        Unknown = Saved + 1,
        ValidationFailure,
        NotAuthorized,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        Canceled = NotAuthorized + 1,
    }
}
