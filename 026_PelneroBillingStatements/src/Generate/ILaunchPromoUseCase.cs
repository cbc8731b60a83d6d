/*
 * Parameterless use case contract for launching the promo.
 */
namespace Pelnero.BillingStatements.Generate
{
    public interface ILaunchPromoUseCase
    {
        void Execute();
    }
}
