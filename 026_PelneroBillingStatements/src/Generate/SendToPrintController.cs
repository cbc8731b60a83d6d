/*
 * Passes the guarantor ids from a list request to the print path of the shared batch-or-print use
 * case; the generate dialog calls it through the static Factory and then closes.
 */
using Pelnero.BillingStatements.Entities.Generate;
using Brivino.Core;

namespace Pelnero.BillingStatements.Generate
{
    public class SendToPrintController
    {
        private readonly ISendBillingStatementsToBatchOrPrintUseCase _useCase;

        public static IFactory<SendToPrintController> Factory { get; set; }

        public SendToPrintController(ISendBillingStatementsToBatchOrPrintUseCase useCase)
        {
            _useCase = useCase;
        }

        public void SendToPrint(GenerateBillingStatementsGuarantorListRequest guarantorListRequest)
        {
            _useCase.SendToPrint(guarantorListRequest.GuarantorIds);
        }
    }
}
