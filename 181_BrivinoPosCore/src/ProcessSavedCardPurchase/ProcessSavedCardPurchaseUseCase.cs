/*
 * Charges a stored card token. It reads the global settings for the request's DataId, and only
 * when a payment agreement payment type is configured does it call the purchase service, mark the
 * response as a token payment and copy the card's last four digits onto the approved receipt. With
 * no payment type configured it returns an error response that points to Setup. Any exception
 * along the way is logged and turned into a generic error response, so callers get a response
 * rather than an exception.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using System;

namespace Brivino.Pos.Core.ProcessSavedCardPurchase
{
    /// <summary>
    /// Charges a stored card token. The flag below is set on the instance from the settings read
    /// for each call.
    /// </summary>
    public class ProcessSavedCardPurchaseUseCase
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ProcessSavedCardPurchaseUseCase));
        private readonly ISavedCardPurchaseService savedCardPurchaseService;
        private readonly IGlobalSettingsService globalSettingsService;

        /// <summary>
        /// Holds the outcome of the last settings check. BuildSavedCardPurchaseRequest writes it,
        /// and ProcessToken reads it straight after.
        /// </summary>
        private bool paymentAgreementPaymentTypeValid = false;

        public ProcessSavedCardPurchaseUseCase(ISavedCardPurchaseService savedCardPurchaseService, IGlobalSettingsService globalSettingsService)
        {
            this.savedCardPurchaseService = savedCardPurchaseService;
            this.globalSettingsService = globalSettingsService;
        }

        public TransactionReceiptResponse ProcessToken(ProcessTokenRequest request)
        {
            try
            {
                // This must run before the flag check below, because building the request is also
                // what refreshes paymentAgreementPaymentTypeValid from settings.
                var savedCardPurchaseRequest = BuildSavedCardPurchaseRequest(request);

                if (paymentAgreementPaymentTypeValid)
                {
                    var result = savedCardPurchaseService.ExecutePurchaseOnToken(savedCardPurchaseRequest);

                    // Marks and annotates the service result; if the response has no
                    // ApprovedReceipt, the result is returned as the service gave it.
                    SetIsTokenPayment(result);
                    SetLastFourOnResponse(result, request);

                    return result;
                }
                else
                {
                    // Unlike BuildErrorResponse, this message names the missing Setup choice and
                    // leaves ActionStep empty.
                    return new TransactionReceiptResponse()
                    {
                        ResultType = TransactionResultType.Error,
                        ErrorMessageDetails = new MessageDetails()
                        {
                            Message = $"Payment type has not been selected in {BrivinoProductFactory.ApplicationName} Setup.",
                            Title = BrivinoProductFactory.ApplicationName,
                            ActionStep = ""
                        }
                    };
                }
            }
            catch (Exception exception)
            {
                // This covers failures from the settings lookup as well as from the purchase
                // service.
                log.Error(string.Format("Process purchase with token failed [{0}]", exception));
                return BuildErrorResponse();
            }
        }

        private SavedCardPurchaseRequest BuildSavedCardPurchaseRequest(ProcessTokenRequest request)
        {
            var globalSettings = globalSettingsService.GetGlobalSettings(request.DataId);
            // A payment type of -1 means none is selected. Any other value, including 0, counts as
            // valid.
            paymentAgreementPaymentTypeValid = globalSettings.PaymentAgreementPaymentType != -1;

            return new SavedCardPurchaseRequest
            {
                Amount = request.Amount,
                Token = request.Token,
                PatientData = request.PatientData,
                DataId = request.DataId
            };
        }

        private static void SetIsTokenPayment(TransactionReceiptResponse response)
        {
            // This is set on every response the service returns, whatever its result type.
            response.IsTokenPayment = true;
        }

        private void SetLastFourOnResponse(TransactionReceiptResponse response, ProcessTokenRequest request)
        {
            if (response.ApprovedReceipt != null)
            {
                response.ApprovedReceipt.LastFour = request.LastFour;
            }
        }

        private static TransactionReceiptResponse BuildErrorResponse()
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails
                {
                    Message = "Unable to process a purchase with the saved credit card.",
                    Title = BrivinoProductFactory.ApplicationName,
                    ActionStep = "Please try again."
                }
            };
        }
    }
}
