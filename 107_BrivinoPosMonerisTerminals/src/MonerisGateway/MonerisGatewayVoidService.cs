/*
 * Voids a card transaction through the Moneris gateway as a purchase correction, under the Void
 * transaction type. Only the stored receipt's order id and transaction number go into the
 * USPurchaseCorrection, so no amount is sent. Execute runs the inherited ExecuteGatewayRequest and
 * then puts the receipt's last four digits on the response.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Void;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisGatewayVoidService : MonerisGatewayService<USPurchaseCorrection, VoidRequest>, IGatewayVoidService
    {
        public MonerisGatewayVoidService(IMerchantHostSettingsDao merchantHostSettingsDao, IGlobalMonerisSettingsService globalMonerisSettingsService, ResponseMessagesService responseMessagesService) : base(CreditCardTransactionType.Void, responseMessagesService, merchantHostSettingsDao, globalMonerisSettingsService)
        {
        }

        public TransactionReceiptResponse Execute(VoidRequest request)
        {
            TransactionReceiptResponse refundReceiptResponse = ExecuteGatewayRequest(request);

            // Same step as in the refund service: LastFour comes from the request because the
            // converted gateway receipt leaves it unset.
            CopyMissingLastFourFromRequestToResponse(request.Receipt.LastFour, refundReceiptResponse);

            return refundReceiptResponse;
        }

        protected override bool IsRequestValid(VoidRequest request)
        {
            // Every void request is accepted without checks.
            return true;
        }

        protected override USPurchaseCorrection BuildRequestDetails(VoidRequest request)
        {
            return new USPurchaseCorrection(request.Receipt.OrderId, request.Receipt.TransactionNumber, "7");
        }

        protected override HttpsPostRequest BuildHttpsPostRequest(MonerisHostDetails monerisHostDetails,
            USPurchaseCorrection requestDetails)
        {
            return new HttpsPostRequest(monerisHostDetails.HostAddress, monerisHostDetails.StoreId, monerisHostDetails.ApiToken,
                requestDetails);
        }

        protected override string GetRequestDetailsForLog(USPurchaseCorrection requestDetails)
        {
            return requestDetails.toXML();
        }

        private static void CopyMissingLastFourFromRequestToResponse(string lastFour, TransactionReceiptResponse refundReceiptResponse)
        {
            // Overwrites any existing value rather than keeping it.
            refundReceiptResponse.ApprovedReceipt.LastFour = lastFour;
        }
    }
}
