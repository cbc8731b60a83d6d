/*
 * Point-of-sale processor choice, with Unassigned as the zero default.
 */
namespace Rallato.Common.CreditCard
{
    public enum PosProvider
    {
        Unassigned = 0,
        Moneris = 1,
        Worldpay = 2
    }
}
