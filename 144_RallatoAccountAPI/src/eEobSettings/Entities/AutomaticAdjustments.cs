/*
 * Lists the two ways automatic adjustments are set: use the eEOB, or calculate from the ledger.
 */
namespace Rallato.AccountAPI.eEobSettings.Entities
{
    public enum AutomaticAdjustments
    {
        UseEEOB,

        CalculateFromLedger
    }
}
