/*
 * Int-backed split choice; unlike EPaymentSplitMethod, FIFO is 0 and Percent is 1 here.
 */
namespace Rallato.Common.Controls
{
    public enum ESplitMethod
    {
        FIFO,
        Percent,
        GuarEst,
        Equal
    }
}
