/*
 * Forwards the promo request to the launch promo use case, which opens the promo web page.
 * Instances come from the static Factory.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.Generate
{
    public class LaunchPromoController
    {
        private readonly ILaunchPromoUseCase _useCase;

        public static IFactory<LaunchPromoController> Factory { get; set; }
        public LaunchPromoController(ILaunchPromoUseCase useCase)
        {
            _useCase = useCase;
        }

        public void Execute()
        {
            _useCase.Execute();
        }
    }
}
