/*
 * Passes the guarantor ids from a list request to the batch path of the shared batch-or-print use
 * case; the generate dialog calls it through the static Factory and then closes.
 */
using Pelnero.BillingStatements.Entities.Generate;
using Brivino.Core;

namespace Pelnero.BillingStatements.Generate
{
    public class SendToBatchController
    {
        private readonly ISendBillingStatementsToBatchOrPrintUseCase _useCase;

        public static IFactory<SendToBatchController> Factory { get; set; }

        public SendToBatchController(ISendBillingStatementsToBatchOrPrintUseCase useCase)
        {
            _useCase = useCase;
        }

        public void SendToBatch(GenerateBillingStatementsGuarantorListRequest guarantorListRequest)
        {
            _useCase.SendToBatch(guarantorListRequest.GuarantorIds);
        }
    }
}
