/*
 * Charges a card that was saved as a vault token, through the Moneris gateway under the
 * SavedCardPayment transaction type. ExecutePurchaseOnToken passes the request to the inherited
 * ExecuteGatewayRequest. The overrides here supply that flow's validation, the USResPurchaseCC
 * body, the HttpsPostRequest and the log text.
 */
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisGatewayPurchaseService : MonerisGatewayService<USResPurchaseCC, SavedCardPurchaseRequest>,
        ISavedCardPurchaseService
    {
        public MonerisGatewayPurchaseService(IGlobalMonerisSettingsService globalMonerisSettingsService,
            IMerchantHostSettingsDao merchantHostSettingsDao, ResponseMessagesService responseMessagesService) : base(
            CreditCardTransactionType.SavedCardPayment, responseMessagesService, merchantHostSettingsDao,
            globalMonerisSettingsService)
        {
        }

        protected override bool IsRequestValid(SavedCardPurchaseRequest request)
        {
            // A request fails validation only when the token or amount is null or empty; the
            // amount's format and the patient data are not checked.
            return !string.IsNullOrEmpty(request.Token) && !string.IsNullOrEmpty(request.Amount);
        }

        protected override USResPurchaseCC BuildRequestDetails(SavedCardPurchaseRequest request)
        {
            // A new order id is generated on every call, so sending the same request twice creates
            // two different orders. PatientData must be non-null, or reading PatientName throws
            // here.
            return new USResPurchaseCC(request.Token, GenerateOrderId(),
                FormatPatientNameForCustIdField(request.PatientData.PatientName), request.Amount, "1");
        }

        private static string GenerateOrderId()
        {
            return OrderIdGenerator.GenerateOrderId();
        }

        protected string FormatPatientNameForCustIdField(string patientName)
        {
            // A null name becomes empty. A 25-character name keeps its first 20 characters, while
            // 20 or fewer pass through unchanged.
            patientName = patientName ?? string.Empty;

            if (patientName.Length > 20) // cust_id field is limited to 20 characters
                patientName = patientName.Substring(0, 20);

            return patientName;
        }

        protected override HttpsPostRequest BuildHttpsPostRequest(MonerisHostDetails monerisHostDetails, USResPurchaseCC requestDetails)
        {
            return new HttpsPostRequest(monerisHostDetails.HostAddress, monerisHostDetails.StoreId,
                monerisHostDetails.ApiToken, requestDetails);
        }

        protected override string GetRequestDetailsForLog(USResPurchaseCC requestDetails)
        {
            return requestDetails.toXML();
        }
      
        /// <summary>
        /// Public entry point; the result is exactly what the inherited request flow returns.
        /// </summary>
        public TransactionReceiptResponse ExecutePurchaseOnToken(SavedCardPurchaseRequest request)
        {
            return ExecuteGatewayRequest(request);
        }
    }
}
