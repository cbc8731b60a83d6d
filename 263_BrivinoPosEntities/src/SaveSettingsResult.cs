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
        Failure = NotSaved,
        Unknown = Saved + 1,
        ValidationFailure,
        NotAuthorized,

        // Name that the Moneris core (Brivino.Pos.Moneris.Core) uses
        ValidationFailed = ValidationFailure,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        Success = Saved,
        Fail = NotSaved,
        Canceled = NotAuthorized + 1,
    }
}
