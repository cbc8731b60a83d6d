/*
 * Refunds an earlier card transaction through the Moneris gateway under the Refund transaction
 * type, building a USRefund from the stored receipt's order id, amount and transaction number.
 * Execute runs the inherited ExecuteGatewayRequest, then copies the card's last four digits from
 * the original receipt onto the response. This is needed because the gateway receipt conversion
 * does not set LastFour.
 */
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisGatewayRefundService : MonerisGatewayService<USRefund, RefundRequest>, IRefundService
    {
        public MonerisGatewayRefundService(IMerchantHostSettingsDao merchantHostSettingsDao,
            IGlobalMonerisSettingsService globalMonerisSettingsService, ResponseMessagesService responseMessagesService) : base(CreditCardTransactionType.Refund, responseMessagesService, merchantHostSettingsDao, globalMonerisSettingsService)
        {
        }

        protected override bool IsRequestValid(RefundRequest request)
        {
            // Every refund request is accepted; the receipt fields are not checked before sending.
            return true;
        }

        protected override USRefund BuildRequestDetails(RefundRequest request)
        {
            // The amount is formatted with two decimals: 12.5 becomes "12.50" and 7 becomes
            // "7.00".
            return new USRefund(request.CreditCardReceipt.OrderId, string.Format("{0:F2}", request.CreditCardReceipt.Amount),
                request.CreditCardReceipt.TransactionNumber, "7");
        }

        protected override string GetRequestDetailsForLog(USRefund requestDetails)
        {
            return requestDetails.toXML();
        }

        protected override HttpsPostRequest BuildHttpsPostRequest(MonerisHostDetails monerisHostDetails, USRefund requestDetails)
        {
            return new HttpsPostRequest(monerisHostDetails.HostAddress, monerisHostDetails.StoreId, monerisHostDetails.ApiToken,
                requestDetails);
        }

        public TransactionReceiptResponse Execute(RefundRequest refundRequest)
        {
            TransactionReceiptResponse refundReceiptResponse = ExecuteGatewayRequest(refundRequest);

            // Runs after the gateway call and overwrites any LastFour on the response's approved
            // receipt with the value from the request.
            CopyMissingLastFourFromRequestToResponse(refundRequest.CreditCardReceipt.LastFour, refundReceiptResponse);

            return refundReceiptResponse;
        }

        private static void CopyMissingLastFourFromRequestToResponse(string lastFour, TransactionReceiptResponse refundReceiptResponse)
        {
            refundReceiptResponse.ApprovedReceipt.LastFour = lastFour;
        }
    }
}
