/*
 * Completes an earlier pre-authorization through the Moneris gateway by supplying the
 * request-specific hooks of MonerisGatewayService, registered under the PreAuthorizationCapture
 * transaction type. Execute only hands the request to the inherited ExecuteGatewayRequest and
 * returns the TransactionReceiptResponse it produces.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.PreAuthCompletioin;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisGatewayPreAuthCompletionService : MonerisGatewayService<USCompletion, PreAuthCompletionRequest>, IPreAuthCompletionService
    {
        public MonerisGatewayPreAuthCompletionService(IMerchantHostSettingsDao merchantHostSettings, IGlobalMonerisSettingsService globalMonerisSettingsService, ResponseMessagesService responseMessageService) : base(CreditCardTransactionType.PreAuthorizationCapture, responseMessageService, merchantHostSettings, globalMonerisSettingsService)
        {
        }

        public TransactionReceiptResponse Execute(PreAuthCompletionRequest preAuthCompletionRequest)
        {
            return ExecuteGatewayRequest(preAuthCompletionRequest);
        }

        protected override bool IsRequestValid(PreAuthCompletionRequest request)
        {
            // Every completion request is accepted; no field is checked before sending.
            return true;
        }

        protected override USCompletion BuildRequestDetails(PreAuthCompletionRequest request)
        {
            // The amount is always the fixed string "0.00", whatever the request holds; only the
            // order id and transaction number come from the request.
            return new USCompletion(request.OrderId, "0.00", request.TransactionNumber, "7");
        }

        protected override HttpsPostRequest BuildHttpsPostRequest(MonerisHostDetails monerisHostDetails, USCompletion requestDetails)
        {
            // Host address, store id and API token all come from the host details passed to this
            // hook.
            return new HttpsPostRequest(monerisHostDetails.HostAddress, monerisHostDetails.StoreId, monerisHostDetails.ApiToken,
                requestDetails);
        }

        protected override string GetRequestDetailsForLog(USCompletion requestDetails)
        {
            // The request is logged as the XML that the USMoneris request object produces.
            return requestDetails.toXML();
        }
    }
}
