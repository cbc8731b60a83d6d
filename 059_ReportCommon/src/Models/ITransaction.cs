/*
 * Gives a transaction's authorization status and its claim; it is covariant in the claim type.
 */
using Rallato.Common.Finance;


namespace Report.Common.Models
{
    public interface ITransaction<out T> where T : IClaim
    {
        EPaymentType AuthStatus { get; }
        T Claim { get; }
    }
}
