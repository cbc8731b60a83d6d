/*
 * Charges a saved card token without the card being presented. The token first goes through a
 * conversion service, whose result replaces request.Token. A sale is then sent through
 * triPosService.PaymentAccountSale, and the response is patched and converted into a receipt
 * flagged as a token payment. The sale request is built before the try block, so failures while
 * building it reach the caller. Failures after that map to three error receipts: the token could
 * not be converted, settings were missing, or communication failed.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.TransactionService
{
    public class SavedCardPurchaseService : ISavedCardPurchaseService
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly IJsonConvertService jsonConvertService;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;
        /// <summary>
        /// Logger shared by the error paths and the JSON log helpers below.
        /// </summary>
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(SavedCardPurchaseService));

        public SavedCardPurchaseService(
            ITriPosService triPosService,
            ITriPosHeaderData triPosHeaderData,
            ILocalWorldpaySettingsDao localWorldpaySettingsDao,
            IOrderIdGenerator orderIdGenerator,
            IJsonConvertService jsonConvertService,
            ISignatureDao signatureDao,
            IPosFeatureFlipperDao posFeatureFlipperDao)
        {
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.orderIdGenerator = orderIdGenerator;
            this.jsonConvertService = jsonConvertService;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
        }

        public TransactionReceiptResponse ExecutePurchaseOnToken(SavedCardPurchaseRequest request)
        {
            // The incoming request is logged before conversion, so the log shows the token exactly
            // as received.
            LogTransactionRequest(request);

            // This runs outside the try, so a failing settings load or an unparsable Amount
            // propagates to the caller instead of becoming an error receipt.
            var saleRequest = BuildSaleRequest(request);

            try
            {
                // A TokenConversionException raised during conversion is caught below and answered
                // with the unconverted-card error receipt. Once conversion succeeds, request.Token
                // is overwritten, so the sale uses the converted token.
                var convertTokenService = ConvertMonerisToWorldpayTokenService.Factory.Make();
                request.Token = convertTokenService.Execute(request.DataId, request.Token);
                LogRequest(saleRequest);

                SaleResponse saleResponse = triPosService.PaymentAccountSale(request.Token, saleRequest,
                    triPosHeaderData.GetHeaderData(request.DataId));
                // The response is filled from the request: the order id comes from the ticket
                // number, and both the total and approved amounts come from the requested amount.
                // For example, a request amount of "25.00" sets both to 25.00.
                saleResponse.OrderId = saleRequest.TicketNumber;
                saleResponse.TotalAmount = saleRequest.TransactionAmountDecimal;
                saleResponse.ApprovedAmount = saleRequest.TransactionAmountDecimal;
                SetPaymentTypeBecauseTriPosDoesNot(saleResponse);

                LogResponse(saleResponse);

                // The receipt is built from the patched response, so the amounts and payment type
                // set above appear on it.
                var transactionReceiptResponse = BuildTransactionReceiptResponse(request.DataId, saleResponse);

                LogTransactionResponse(transactionReceiptResponse);

                return transactionReceiptResponse;
            }
            catch (TokenConversionException)
            {
                log.Error("Unable to convert Moneris saved card to Worldpay saved card.");
                return ErrorConvertingMonerisToken();
            }
            catch (ArgumentException exc)
            {
                log.Error("Unable to retrieve necessary settings.", exc);
                return TransactionReceiptResponseErrorsUtility.SettingsErrorMessage();
            }
            catch (Exception exc)
            {
                log.ErrorFormat("The request {0} returned an error {1}", "saleRequest",
                    exc);
                return TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessage();
            }
        }

        /// <summary>
        /// A blank payment type, or "None" in any letter case, becomes "Credit"; any other value is
        /// kept as returned.
        /// </summary>
        private static void SetPaymentTypeBecauseTriPosDoesNot(SaleResponse saleResponse)
        {
            if (string.IsNullOrWhiteSpace(saleResponse.PaymentType) ||
                string.Equals(saleResponse.PaymentType, "None", StringComparison.CurrentCultureIgnoreCase))
            {
                saleResponse.PaymentType = "Credit";
            }
        }

        /// <summary>
        /// Returns an error receipt with a fixed message and action step, titled with
        /// BrivinoProductFactory.ApplicationName.
        /// </summary>
        private static TransactionReceiptResponse ErrorConvertingMonerisToken()
        {
            return new TransactionReceiptResponse()
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails
                {
                    Message = "The Moneris Saved Card is not yet converted to a Worldpay Saved Card",
                    ActionStep = "Use a new credit card for this transaction or wait a few days and try again.",
                    Title = BrivinoProductFactory.ApplicationName
                }
            };
        }

        private void LogTransactionRequest(SavedCardPurchaseRequest request)
        {
            jsonConvertService.LogInfo(log, "TransactionRequest:", request);
        }

        private void LogRequest(SaleRequest saleRequest)
        {
            jsonConvertService.LogInfo(log, "Request:", saleRequest);
        }

        private void LogResponse(SaleResponse saleResponse)
        {
            jsonConvertService.LogInfo(log, "Response:", saleResponse);
        }

        private void LogTransactionResponse(TransactionReceiptResponse response)
        {
            jsonConvertService.LogInfo(log, "TransactionResponse:", response);
        }

        /// <summary>
        /// Amount arrives as a string and decimal.Parse reads it with the current culture's
        /// separators. The reference number combines the order id with the patient name, which is
        /// null when PatientData is null. Unlike SaleService, no clerk number or configuration is
        /// set.
        /// </summary>
        private SaleRequest BuildSaleRequest(SavedCardPurchaseRequest request)
        {
            var orderId = orderIdGenerator.GenerateOrderId();
            var laneId = localWorldpaySettingsDao.Load(request.DataId).LaneId;
            var saleRequest = new SaleRequest
            {
                TransactionAmountDecimal = decimal.Parse(request.Amount),
                LaneId = laneId,
                ReferenceNumber = FormatUtility.BuildReferenceNumber(orderId, request.PatientData?.PatientName),
                TicketNumber = orderId
            };

            return saleRequest;

        }

        /// <summary>
        /// The converter receives a new empty PatientData rather than the request's patient data.
        /// The resulting receipt is marked IsTokenPayment.
        /// </summary>
        private TransactionReceiptResponse BuildTransactionReceiptResponse(IDataId dataId, SaleResponse response)
        {
            TransactionReceiptResponse transactionReceiptResponse =
                new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao)
                    .ConvertSavedCardResponse(response, dataId, new PatientData());
            transactionReceiptResponse.IsTokenPayment = true;
            return transactionReceiptResponse;
        }
    }
}
