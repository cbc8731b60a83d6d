/*
 * Short adjustment direction: Charge is 0, Credit is 1.
 */
namespace Rallato.Common.Finance
{
    public enum PaymentAdjustmentType : short
    {
        Charge = 0,
        Credit = 1,
    }
}
