/*
 * Runs one terminal payment transaction on a background task while the device status display is
 * shown on the calling thread. Execute starts the task, presents the status and then blocks for
 * the result. The task shows the subclass dialog, runs the hooks in a fixed order (build request,
 * execute, convert) and closes the status. Failures in that chain come back as standard error
 * responses rather than exceptions. Subclasses also call BuildReferenceNumber to make patient or
 * insurance-carrier reference strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Date;
using Brivino.TriPos.Api;

namespace Brivino.Pos.Worldpay.Core.TransactionService
{
    public abstract class BaseTransactionService<TRequest, TResponse>
    {
        private readonly ILog log;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly IJsonConvertService jsonConvertService;
        /// <summary>
        /// Set by StartTerminalThread and read by Execute; it holds the task for the current call
        /// on this instance.
        /// </summary>
        private Task<TransactionReceiptResponse> processTransactionTask;
        private readonly IDateProviderService dateProviderService;

        /// <summary>
        /// The hooks run in a fixed order for each transaction: ShowTransactionDialog, then
        /// BuildTransactionRequest, then ExecuteTransaction with the built request, then
        /// ConvertTransactionResponseToTransactionReceiptResponse with the response and that same
        /// request.
        /// </summary>
        protected abstract void ShowTransactionDialog(DeviceReadyModel deviceReadyModel);
        protected abstract TransactionReceiptResponse ConvertTransactionResponseToTransactionReceiptResponse(IDataId dataId, TResponse response, NamedReceiptBase namedReceiptEntity, TRequest request);
        protected abstract TRequest BuildTransactionRequest(TransactionRequest transactionRequest);
        protected abstract TResponse ExecuteTransaction(IDataId dataId, TRequest transactionRequest);

        protected BaseTransactionService(IDeviceStatusPresenter deviceStatusPresenter, IJsonConvertService jsonConvertService, Type logType, IDateProviderService dateProviderService)
        {
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.jsonConvertService = jsonConvertService;
            log = Logging.Logging.MakeLogger(logType);
            this.dateProviderService = dateProviderService;
        }

        /// <summary>
        /// The task starts before PresentDeviceStatus, so the terminal work runs while the status
        /// is shown; Wait blocks until the task finishes, and Result returns the response it
        /// produced.
        /// </summary>
        public TransactionReceiptResponse Execute(TransactionRequest transactionRequest)
        {
            StartTerminalThread(transactionRequest);
            deviceStatusPresenter.PresentDeviceStatus();
            processTransactionTask.Wait();
            return processTransactionTask.Result;
        }

        private void StartTerminalThread(TransactionRequest transactionRequest)
        {
            processTransactionTask = Task.Factory.StartNew(() =>
            {
                // Only PatientData supplies guarantor and patient names; any other entity gives an
                // empty guarantor and its GetName value, or null when there is no entity.
                var patient = transactionRequest.NamedReceiptEntityData as PatientData;

                ShowTransactionDialog(new DeviceReadyModel
                {
                    Amount = transactionRequest.Amount,
                    DoManualCardEntry = transactionRequest.DoManualCardEntry,
                    Guarantor = patient != null ? patient.GuarantorName : string.Empty,
                    Patient = patient != null ? patient.PatientName : transactionRequest.NamedReceiptEntityData?.GetName(),
                    IsGuarantor = transactionRequest.IsGuarantor,
                    IsFamilyAccount = transactionRequest.IsFamilyAccount,
                    IsSplit = transactionRequest.IsSplit
                });

                var transactionReceiptResponse = StartTransaction(transactionRequest);
                // Runs after StartTransaction, which catches every exception, so the status closes
                // for error responses as well as successful ones.
                deviceStatusPresenter.CloseDeviceStatus();
                return transactionReceiptResponse;
            });
        }

        private TransactionReceiptResponse StartTransaction(TransactionRequest transactionRequest)
        {
            TRequest transactionRequestObject = default(TRequest);
            try
            {
                LogTransactionRequest(transactionRequest);
                transactionRequestObject = BuildTransactionRequest(transactionRequest);
                LogRequest(transactionRequestObject);
                var response = ExecuteTransaction(transactionRequest.DataId, transactionRequestObject);
                LogResponse(response);
                var transactionResponse = 
                    ConvertTransactionResponseToTransactionReceiptResponse(transactionRequest.DataId, 
                        response, transactionRequest.NamedReceiptEntityData, transactionRequestObject);
                LogTransactionResponse(transactionResponse);
                return transactionResponse;
            }
            catch (ArgumentException exception)
            {
                // The order of the catches matters. ArgumentException and its subclasses are
                // treated as a settings problem. TriPosException keeps the service's own message
                // for the user. Anything else gets the generic communication error.
                log.Error("Unable to retrieve necessary settings.", exception);
                return TransactionReceiptResponseErrorsUtility.SettingsErrorMessage();
            }
            catch (TriPosException exception)
            {
                // nameof yields the literal text "TransactionRequest", the type name, not the
                // request contents.
                log.ErrorFormat("TriPos Request Exception. The request {0} returned an error {1}",
                        nameof(TransactionRequest), exception);
                return TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessage(exception.Message);
            }
            catch (Exception exception)
            {
                log.ErrorFormat("The request {0} returned an error {1}",
                    nameof(TransactionRequest), exception);
                return TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessage();
            }
        }


        private void LogTransactionResponse(TransactionReceiptResponse transactionReceiptResponse)
        {
            jsonConvertService.LogInfo(log, "TransactionReceiptResponse:", transactionReceiptResponse);
        }

        private void LogResponse(TResponse response)
        {
            jsonConvertService.LogInfo(log, typeof(TResponse).Name, response);
        }

        private void LogRequest(TRequest request)
        {
            jsonConvertService.LogInfo(log, typeof(TRequest).Name, request);
        }

        private void LogTransactionRequest(TransactionRequest transactionRequest)
        {
            jsonConvertService.LogInfo(log, "TransactionRequest:", transactionRequest);
        }

        /// <summary>
        /// Patient receipts use the FormatUtility name-plus-order form. Every other entity gets an
        /// "IP" ticket made of the date, the carrier name padded to 27, one space and the order id
        /// padded to 14.
        /// </summary>
        protected string BuildReferenceNumber(string orderId, TransactionRequest transactionRequest)
        {
            if (transactionRequest.NamedReceiptEntityData is PatientData)
            {
                return FormatUtility.BuildReferenceNumber(orderId, transactionRequest.NamedReceiptEntityData?.GetName());
            }

            var dateFormatted = dateProviderService.GetCurrentDateTimeMMDDYY();

            var insuranceCarrierName = GetFormattedAndTrimmedInsuranceCarrierName(transactionRequest);

            var formattedOrderId = GetFormattedOrderId(orderId);

            // With a six-character date the pieces total exactly 50 characters (2 + 6 + 27 + 1 +
            // 14). For example, carrier "Acme Ins." and order "A-1" give "IP", the date, "Acme
            // Ins" plus 19 spaces, a space and "A1" plus padding; the trailing padding is then
            // trimmed.
            return TrimConstructedTicketNumberAsNeeded(ConstructFormattedTicketNumberFromComponents("IP", dateFormatted, insuranceCarrierName, " ", formattedOrderId));
        }

        private static string TrimConstructedTicketNumberAsNeeded(StringBuilder ticketNumber)
        {
            // PadRight never shortens, so 50 is exceeded only by a date longer than six characters
            // or a filtered order id longer than 14; the first 50 characters are kept and Trim
            // removes spaces at both ends.
            if (ticketNumber.Length > 50)
            {
                return ticketNumber.ToString().Substring(0, 50).Trim();
            }
            return ticketNumber.ToString().Trim();
        }


        private static StringBuilder ConstructFormattedTicketNumberFromComponents(string sourceType, string formattedDate, string insuranceCarrierName, string deliberateSpace, string formattedOrderId)
        {
            var ticketNumber = new StringBuilder();
            ticketNumber.Append(sourceType)
                .Append(formattedDate)
                .Append(insuranceCarrierName.PadRight(27))
                .Append(deliberateSpace)
                .Append(formattedOrderId);

            return ticketNumber;
        }

        private static string GetFormattedOrderId(string orderId)
        {
            // Keeps only letters and digits; a null order id throws ArgumentNullException from
            // Where.
            return new string(orderId.Where(Char.IsLetterOrDigit).ToArray()).PadRight(14);
        }

        private string GetFormattedAndTrimmedInsuranceCarrierName(TransactionRequest transactionRequest)
        {
            // Requires NamedReceiptEntityData to be non-null. Keeps letters, digits and
            // whitespace, and the 27-character cap keeps the padded carrier column at a fixed
            // width.
            var insuranceCarrierName = new string(transactionRequest.NamedReceiptEntityData.GetName().Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());

            if (insuranceCarrierName.Length > 27)
            {
                return insuranceCarrierName.Substring(0, 27);
            }

            return insuranceCarrierName;
        }
    }
}
