/*
 * Forwards a guarantor list to the generate use case, which loads the billing settings and shows
 * the submission dialog. Instances come from the static Factory.
 */
using Rallato.PORep.Ledger;
using Brivino.Core;

namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementController
    {
        private readonly IGenerateBillingStatementUseCase _useCase;

        public static IFactory<GenerateBillingStatementController> Factory { get; set; }

        public GenerateBillingStatementController(IGenerateBillingStatementUseCase useCase)
        {
            _useCase = useCase;
        }

        public void Execute(GenerateBillingStatementsGuarantorListRequest request)
        {
            _useCase.Execute(request);
        }
    }
}
