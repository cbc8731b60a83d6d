/*
 * Byte charge classes fixed at 4 and 8; there is no zero member.
 */
namespace Rallato.Common.Finance
{
    public enum EChargeClass : byte
    {
        FinanceCharge = 4,
        LateCharge = 8
    }
}
