/*
 * Refunds an earlier card transaction by sending a return against its transaction number, while
 * the device status display is shown. Execute starts a background task and then presents the
 * device status on the calling thread. The task marks the status as processing, builds and sends
 * an Express return request through triPosService, converts the response into a receipt and closes
 * the status. Execute then blocks on the task and returns its receipt. Debit payments are refused
 * before anything is sent, and failures come back as error receipts rather than exceptions.
 */
using System;
using System.Threading.Tasks;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Refund
{
    public class RefundService : IRefundService
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData headerData;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IJsonConvertService jsonConvertService;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;
        /// <summary>
        /// Assigned by StartRefundTerminalThread and read by Execute right after. It stays null
        /// until the first Execute call.
        /// </summary>
        private Task<TransactionReceiptResponse> processTransactionTask;
        readonly Brivino.Logging.ILog log = Brivino.Logging.Logging.MakeLogger(typeof(RefundService));

        public RefundService(ITriPosService triPosService,
            ITriPosHeaderData headerData,
            IDeviceStatusPresenter deviceStatusPresenter,
            ILocalWorldpaySettingsDao localWorldpaySettingsDao,
            IJsonConvertService jsonConvertService,
            IOrderIdGenerator orderIdGenerator,
            ISignatureDao signatureDao,
            IPosFeatureFlipperDao posFeatureFlipperDao)
        {
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.jsonConvertService = jsonConvertService;
            this.orderIdGenerator = orderIdGenerator;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
            this.triPosService = triPosService;
            this.headerData = headerData;
        }

        /// <summary>
        /// StartRefundTerminalThread must run first so that processTransactionTask is set before
        /// Wait is called. Wait blocks until the background work finishes, and Result then returns
        /// the receipt it produced.
        /// </summary>
        public TransactionReceiptResponse Execute(RefundRequest refundRequest)
        {
            StartRefundTerminalThread(refundRequest);
            deviceStatusPresenter.PresentDeviceStatus();

            processTransactionTask.Wait();

            return processTransactionTask.Result;
        }

        private void StartRefundTerminalThread(RefundRequest refundRequest)
        {
            // Task.Factory.StartNew runs the work on a thread-pool thread. StartTransaction
            // catches its own exceptions and returns an error receipt instead, so
            // CloseDeviceStatus is reached on both the success path and the handled-error paths.
            processTransactionTask = Task.Factory.StartNew(() =>
            {
                ShowTransactionDialog();

                TransactionReceiptResponse transactionReceiptResponse = StartTransaction(refundRequest);
                deviceStatusPresenter.CloseDeviceStatus();

                return transactionReceiptResponse;
            });
        }

        private void ShowTransactionDialog()
        {
            deviceStatusPresenter.Processing();
        }

        private TransactionReceiptResponse StartTransaction(RefundRequest refundRequest)
        {
            try
            {
                LogTransactionRequest(refundRequest);
                // The receipt's TransactionNumber is later sent as TransactionId to identify the
                // original transaction.
                var primaryAccountNumber = refundRequest.CreditCardReceipt.TransactionNumber;
                // The ?. operator turns a missing payment-type value into null. A null payment
                // type skips the debit check and then fails the non-blank check below.
                var paymentType = refundRequest.CreditCardReceipt.GetValue(ReceiptTypes.PaymentType)?.ToString();
                // Any payment type containing "Debit" (case-sensitive) returns the debit error
                // receipt. This happens before the lane settings are loaded or any request is
                // sent.
                if (!string.IsNullOrWhiteSpace(paymentType) && paymentType.Contains("Debit"))
                {
                    return TransactionReceiptResponseErrorsUtility.UnableToRefundDebitCardMessage();
                }
                   
                var laneId = localWorldpaySettingsDao.Load(refundRequest.CreditCardReceipt.DataId).LaneId;
                // Both the transaction number and the payment type must be non-blank. Otherwise
                // control reaches the ArgumentException below, which the first catch turns into
                // the settings error receipt.
                if (!string.IsNullOrWhiteSpace(primaryAccountNumber) && !string.IsNullOrWhiteSpace(paymentType))
                {
                    var expressReturnRequest = BuildExpressReturnRequest(refundRequest, laneId);

                    var returnResponse = triPosService.Return(expressReturnRequest,
                        headerData.GetHeaderData(refundRequest.CreditCardReceipt.DataId));
                    // The response is stamped from the request, so the receipt shows the newly
                    // generated order id and the original receipt's amount.
                    returnResponse.OrderId = expressReturnRequest.TicketNumber;
                    returnResponse.TotalAmount = expressReturnRequest.TransactionAmount;

                    var transactionReceiptResponse =
                        new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao)
                            .ConvertReturnResponse(returnResponse, refundRequest.CreditCardReceipt.DataId,
                                refundRequest.PatientData);
                    LogTransactionResponse(transactionReceiptResponse);

                    return transactionReceiptResponse;
                }

                throw new ArgumentException("Invalid PaymentType");
            }
            catch (ArgumentException exc)
            {
                log.Error("Unable to retrieve necessary settings.", exc);
                return TransactionReceiptResponseErrorsUtility.SettingsErrorMessage();
            }
            catch (Exception exc)
            {
                log.ErrorFormat("The RefundRequest {0} returned an error {1}", "refundRequest",
                    exc);
                return TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessage();
            }
        }

        /// <summary>
        /// A single generated order id serves as both ReferenceNumber and TicketNumber. The
        /// refunded transaction itself is identified by TransactionId, taken from the receipt.
        /// </summary>
        private ExpressReturnRequest BuildExpressReturnRequest(RefundRequest refundRequest, int laneId)
        {
            var orderId = orderIdGenerator.GenerateOrderId();
            var expressReturnRequest = new ExpressReturnRequest
            {
                LaneId = laneId,
                TransactionAmount = refundRequest.CreditCardReceipt.Amount,
                ReferenceNumber = orderId,
                TicketNumber = orderId,
                TransactionId = refundRequest.CreditCardReceipt.TransactionNumber
            };
            LogTriPosReturnRequest(expressReturnRequest);

            return expressReturnRequest;
        }

        private void LogTransactionResponse(TransactionReceiptResponse transactionReceiptResponse)
        {
            jsonConvertService.LogInfo(log, "TransactionReceiptResponse:", transactionReceiptResponse);
        }

        private void LogTriPosReturnRequest(ExpressReturnRequest request)
        {
            jsonConvertService.LogInfo(log, "ReturnRequest:", request);
        }

        private void LogTransactionRequest(RefundRequest refundRequest)
        {
            jsonConvertService.LogInfo(log, "RefundRequest:", refundRequest);
        }
    }
}
