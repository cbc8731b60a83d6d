/*
 * Opens the saved-card manager for a data id by delegating to CreditCardManagerUseCase. The static
 * Factory lets callers create the controller without its dependencies.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class CreditCardManagerController
    {
        private readonly CreditCardManagerUseCase creditCardManagerUseCase;

        public static IFactory<CreditCardManagerController> Factory { get; set; }

        public CreditCardManagerController(CreditCardManagerUseCase creditCardManagerUseCase)
        {
            this.creditCardManagerUseCase = creditCardManagerUseCase;
        }

        public void Execute(IDataId dataId)
        {
            creditCardManagerUseCase.ShowCreditCardManager(dataId);
        }
    }
}
