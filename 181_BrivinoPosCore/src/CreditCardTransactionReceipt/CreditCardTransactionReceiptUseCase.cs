/*
 * Chooses which print options and default print option go with a transaction receipt, then hands
 * both to the receipt presenter. A PatientData entity gets the full loaded option list and a
 * default looked up by the receipt's data id. Any other entity gets only the batch insurance
 * receipt option, with the insurance payment option selected.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public class CreditCardTransactionReceiptUseCase
    {
        private readonly ICreditCardTransactionReceiptPresenter creditCardTransactionReceiptPresenter;
        private readonly IPrintOptionsService printOptionsService;

        public CreditCardTransactionReceiptUseCase(
            ICreditCardTransactionReceiptPresenter creditCardTransactionReceiptPresenter,
            IPrintOptionsService printOptionsService)
        {
            this.creditCardTransactionReceiptPresenter = creditCardTransactionReceiptPresenter;
            this.printOptionsService = printOptionsService;
        }

        public void DisplayTransactionResults(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            // Both branches pass the entity as NamedReceiptBase, so only the print options differ
            // between them.
            if (namedReceiptEntity is PatientData)
            {
                creditCardTransactionReceiptPresenter.DisplayTransactionResults(response, printOptionsService.Load(),
                    printOptionsService.GetDefaultOption(response.ApprovedReceipt.DataId), namedReceiptEntity);
            }
            else
            {
                creditCardTransactionReceiptPresenter.DisplayTransactionResults(response,
                    printOptionsService.GetBatchInsuranceReceiptOptionOnly(),
                    printOptionsService.GetInsurancePaymentOption, namedReceiptEntity);
            }
        }
    }
}
