/*
 * Voids a stored card payment through triPOS on a background task while the device status shows
 * processing. The receipt's payment type picks the path: debit payments get a debit reversal only,
 * other typed payments try a reversal and fall back to a void, and untyped ones go straight to a
 * void. TriPosReceiptConverter turns the triPOS response into a receipt, and exceptions become
 * standard error responses. Execute is the entry point, since it starts the task whose result it
 * waits on.
 */
using System;
using System.Threading.Tasks;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Void
{
    public class VoidService : IVoidService
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(VoidService));
        private readonly ITriPosService triPosService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly IJsonConvertService jsonConvertService;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;
        /// <summary>
        /// Assigned by StartVoidTerminalThread and awaited by Execute for the current call.
        /// </summary>
        private Task<TransactionReceiptResponse> processTransactionTask;

        public VoidService(ITriPosService triPosService, IDeviceStatusPresenter deviceStatusPresenter, ITriPosHeaderData triPosHeaderData, ILocalWorldpaySettingsDao localWorldpaySettingsDao, IOrderIdGenerator orderIdGenerator, IJsonConvertService jsonConvertService, ISignatureDao signatureDao, IPosFeatureFlipperDao posFeatureFlipperDao)
        {
            this.triPosService = triPosService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.triPosHeaderData = triPosHeaderData;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.orderIdGenerator = orderIdGenerator;
            this.jsonConvertService = jsonConvertService;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
        }

        /// <summary>
        /// The work starts before the status is presented so both run together; the call then
        /// blocks until the task yields its response.
        /// </summary>
        public TransactionReceiptResponse Execute(VoidRequest request)
        {
            StartVoidTerminalThread(request);
            deviceStatusPresenter.PresentDeviceStatus();
            processTransactionTask.Wait();
            return processTransactionTask.Result;
        }

        private void StartVoidTerminalThread(VoidRequest voidRequest)
        {
            processTransactionTask = Task.Factory.StartNew(() =>
            {
                ShowTransactionDialog();
                var transactionReceiptResponse = StartTransaction(voidRequest);
                // StartTransaction catches every exception, so the status also closes after
                // errors.
                deviceStatusPresenter.CloseDeviceStatus();
                return transactionReceiptResponse;
            });
        }

        private TransactionReceiptResponse StartTransaction(VoidRequest voidRequest)
        {
            try
            {
                LogTransactionRequest(voidRequest);
                var response = ExecuteTransaction(voidRequest);
                LogVoidResponse(response);
                var transactionResponse =
                    ConvertTransactionResponseToTransactionReceiptResponse(voidRequest.Receipt.DataId,
                        response, voidRequest.PatientData);
                LogTransactionResponse(transactionResponse);
                return transactionResponse;
            }
            catch (DebitCardException debitCardException)
            {
                // DebitCardException is caught before the general handlers, so an unapproved debit
                // reversal gets its own message. There is no TriPosException handler here, so
                // triPOS errors from the final void fall through to the generic communication
                // error.
                log.Error($"The request {nameof(voidRequest)} returned an error {debitCardException}");
                return TransactionReceiptResponseErrorsUtility.UnableToVoidDebitCardMessage();
            }
            catch (ArgumentException exception)
            {
                log.Error("Unable to retrieve necessary settings.", exception);
                return TransactionReceiptResponseErrorsUtility.SettingsErrorMessage();
            }
            catch (Exception exception)
            {
                log.ErrorFormat("The request {0} returned an error {1}",
                    nameof(voidRequest), exception);
                return TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessage();
            }
        }

        private void ShowTransactionDialog()
        {
            // Only the processing state is shown; no card-entry dialog is raised for a void.
            deviceStatusPresenter.Processing();
        }

        private TransactionReceiptResponse ConvertTransactionResponseToTransactionReceiptResponse(IDataId dataId, VoidResponse response, PatientData patientData)
        {
            // A new converter and signature converter are built on each call from the injected
            // DAOs; the receipt's DataId and the patient data are passed into the conversion.
            return new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao).ConvertVoidResponse(response, dataId, patientData);
        }

        /// <summary>
        /// For example, payment type "Debit Card" goes only to DebitCardReversal, "Visa" tries a
        /// reversal first, and a null, empty or whitespace type goes straight to ExecuteVoid.
        /// </summary>
        private VoidResponse ExecuteTransaction(VoidRequest voidRequest)
        {
            var transactionId = voidRequest.Receipt.TransactionNumber;
            // The stored value is turned into text with ToString; a missing value leaves null,
            // which sends the flow to the plain void.
            var paymentType = voidRequest.Receipt.GetValue(ReceiptTypes.PaymentType)?.ToString();
            var headerData = triPosHeaderData.GetHeaderData(voidRequest.Receipt.DataId);
            if (!string.IsNullOrWhiteSpace(paymentType))
            {
                // This is a case-sensitive substring test, so a lower-case "debit" takes the
                // non-debit reversal path.
                if (paymentType.Contains("Debit"))
                {
                    return DebitCardReversal(voidRequest, transactionId, paymentType, headerData);
                }

                var reversalResponse = ExecuteReversal(voidRequest, transactionId, paymentType, headerData);
                if (reversalResponse.IsApproved)
                {
                    // The amount in the reversal response is replaced with the receipt amount
                    // before it is wrapped as a VoidResponse.
                    reversalResponse.TotalAmount = voidRequest.Receipt.Amount;
                    return ConvertReversalResponseToVoidResponse(reversalResponse);
                }
            }
            // Reached when the payment type is blank or the reversal was not approved, including
            // when it threw. The void gets a fresh ticket number, different from the one used for
            // the reversal attempt.
            return ExecuteVoid(voidRequest, transactionId, headerData);
        }

        private VoidResponse DebitCardReversal(VoidRequest voidRequest, string transactionId, string paymentType, HeaderData headerData)
        {
            var reversalResponse = ExecuteDebitReversal(voidRequest, transactionId, paymentType, headerData);
            if (reversalResponse.IsApproved)
            {
                reversalResponse.TotalAmount = voidRequest.Receipt.Amount;
                return ConvertReversalResponseToVoidResponse(reversalResponse);
            }
            // Debit payments have no void fallback. An unapproved debit reversal ends here, and
            // StartTransaction maps this exception to the debit void error.
            throw new DebitCardException();
        }                

        private VoidResponse ExecuteVoid(VoidRequest voidRequest, string transactionId, HeaderData headerData)
        {
            var expressVoidRequest = BuildVoidRequest(voidRequest, transactionId);
            LogTriPosVoidRequest(expressVoidRequest);
            var transactionResponse = triPosService.Void(expressVoidRequest, headerData);
            // The amount comes from the receipt and OrderId is set to the ticket number that was
            // sent, overwriting whatever triPOS returned in these fields.
            transactionResponse.TotalAmount = voidRequest.Receipt.Amount;
            transactionResponse.OrderId = expressVoidRequest.TicketNumber;
            return transactionResponse;
        }

        private ReversalResponse ExecuteReversal(VoidRequest voidRequest, string transactionId, string paymentType, HeaderData headerData)
        {
            // Every exception, including one raised while loading settings to build the request,
            // is swallowed and reported as unapproved, so ExecuteTransaction can fall back to a
            // void.
            try
            {
                var expressVoidRequest = BuildReversalRequest(voidRequest, transactionId);
                var reversalResponse = triPosService.Reversal(expressVoidRequest, headerData);
                reversalResponse.OrderId = expressVoidRequest.TicketNumber;
                return reversalResponse;
            }
            catch
            { }

            return new ReversalResponse {IsApproved = false};
        }

        private ReversalResponse ExecuteDebitReversal(VoidRequest voidRequest, string transactionId, string paymentType, HeaderData headerData)
        {
            // Swallows exceptions the same way as ExecuteReversal, but here an unapproved result
            // makes DebitCardReversal throw DebitCardException instead of falling back.
            try
            {
                var expressVoidRequest = BuildReversalRequest(voidRequest, transactionId);
                var reversalResponse = triPosService.DebitReversal(expressVoidRequest, headerData);
                reversalResponse.OrderId = expressVoidRequest.TicketNumber;
                return reversalResponse;
            }
            catch
            { }

            return new ReversalResponse { IsApproved = false };
        }

        private ExpressVoidRequest BuildVoidRequest(VoidRequest voidRequest, string transactionId)
        {
            // Each built request takes a new order id from the generator as its ticket number;
            // LaneId comes from the local Worldpay settings for the receipt's DataId.
            var ticketNumber = orderIdGenerator.GenerateOrderId();
            var expressVoidRequest = new ExpressVoidRequest
            {
                TransactionAmount = voidRequest.Receipt.Amount,
                LaneId = localWorldpaySettingsDao.Load(voidRequest.Receipt.DataId).LaneId,
                ReferenceNumber = voidRequest.Receipt.GetValue(ReceiptTypes.ReferenceNumber)?.ToString(),
                TicketNumber = ticketNumber,
                TransactionId = transactionId
            };
            LogTriPosVoidRequest(expressVoidRequest);
            return expressVoidRequest;
        }

        private ExpressVoidRequest BuildReversalRequest(VoidRequest voidRequest, string transactionId)
        {
            // Has the same fields as BuildVoidRequest; only the log label differs, which tells
            // reversal attempts apart from voids in the log.
            var ticketNumber = orderIdGenerator.GenerateOrderId();
            var expressVoidRequest = new ExpressVoidRequest
            {
                TransactionAmount = voidRequest.Receipt.Amount,
                LaneId = localWorldpaySettingsDao.Load(voidRequest.Receipt.DataId).LaneId,
                ReferenceNumber = voidRequest.Receipt.GetValue(ReceiptTypes.ReferenceNumber)?.ToString(),
                TicketNumber = ticketNumber,
                TransactionId = transactionId
            };
            LogTriPosReversalRequest(expressVoidRequest);
            return expressVoidRequest;
        }

        private VoidResponse ConvertReversalResponseToVoidResponse(ReversalResponse reversalResponse)
        {
            // Wraps the reversal so that every path hands a VoidResponse to the converter.
            return new VoidResponse(reversalResponse);
        }

        private void LogTransactionResponse(TransactionReceiptResponse transactionReceiptResponse)
        {
            jsonConvertService.LogInfo(log, "TransactionResponse:", transactionReceiptResponse);
        }

        private void LogVoidResponse(VoidResponse response)
        {
            jsonConvertService.LogInfo(log, "VoidResponse:", response);
        }

        private void LogTriPosVoidRequest(ExpressVoidRequest request)
        {
            jsonConvertService.LogInfo(log, "ExpressVoidRequest:", request);
        }

        private void LogTriPosReversalRequest(ExpressVoidRequest request)
        {
            jsonConvertService.LogInfo(log, "ExpressReversalRequest:", request);
        }

        private void LogTransactionRequest(VoidRequest voidRequest)
        {
            jsonConvertService.LogInfo(log, "TransactionRequest:", voidRequest);
        }
    }
}
