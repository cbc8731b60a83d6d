namespace Rallato.Common.Finance
{
    /// <summary>
    /// Values are explicit, from 0 for Payments up to 4 for TaxDiscount.
    /// </summary>
    public enum TransactionDialogType : uint
    {
        Payments = 0,
        Options = 1,
        CreditAdjustment = 2,
        ChargeAdjustment = 3,
        TaxDiscount = 4,
        // The claim and finance charge dialogs that open 144's allocation control.
        ClaimSecondary = 5,
        TransferToSecondaryClaim = 6,
        InterestCharge = 7
    }
}
