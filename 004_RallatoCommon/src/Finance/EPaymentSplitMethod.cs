/*
 * Int split method; Undefined is 0, unlike ESplitMethod, where FIFO is 0.
 */
namespace Rallato.Common.Finance
{
    public enum EPaymentSplitMethod : int
    {
        Undefined = 0,
        Percent = 1,
        FIFO = 2,
        GuarEstimate = 3,
        Equal = 4
    }
}
