/*
 * Sends a text-message payment request for a patient and turns every outcome into a
 * SendRequestToPayResponseWithErrorMessage for the UI. SendRequestToPayRequest checks the account
 * name and phone number, builds the request from Worldpay settings and the guarantor record, then
 * calls the data services DAO. A 200 status is logged and journalled. Any other status, and each
 * caught exception type, yields Failed with a MessageDetails that has a fixed title and a message
 * and action step chosen for that case.
 */
namespace Rallato.RequestToPay.DataAccess
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Pelnero.BillingStatements.Entities.Daos;
    using Pelnero.Common.Entities;
    using Rallato.Persist.Core;
    using Rallato.PaymentImport.Entities.Daos;
    using Rallato.RequestToPay.Entities;
    using Brivino.Core;
    using Brivino.Core.Entities;
    using Brivino.Logging;
    using Brivino.Pos.Worldpay.Core.Settings;
    using global::RequestToPay.Entities;

    /// <summary>
    /// Collaborators come only through the constructor; the static Factory property is settable
    /// from outside this class.
    /// </summary>
    public class SendPaymentRequestService
    {
        // ------------------ Private Constants ------------------
        #region Private Constants
        // -------------------------------------------------------
        private const int SuccessCode = 200;
        // -------------------------------------------------------
        #endregion // Private Constants

        // -------------------- Private Fields --------------------
        #region Private Fields
        // --------------------------------------------------------
        private readonly ILog _log = Logging.MakeLogger(typeof(SendPaymentRequestService));

        /// <summary>
        /// Performs the network call and supplies the two addresses listed in the firewall hint
        /// when a send fails.
        /// </summary>
        private readonly IDataServicesDao _dataServicesDao;
        private readonly IDataServicesCredentialsDao _dataServicesCredentialsDao;
        /// <summary>
        /// Records a sent request in the journal after a 200 response; no journal entry is written
        /// otherwise.
        /// </summary>
        private readonly IJournalDao _journalDao;
        private readonly IPatientRecordDao _patientRecordDao;
        private readonly IGlobalWorldpaySettingsService _globalWorldpaySettingsService;
        // --------------------------------------------------------
        #endregion // Private Fields

        public SendPaymentRequestService(IDataServicesDao dataServicesDao,
            IDataServicesCredentialsDao dataServicesCredentialsDao,
            IJournalDao journalDao,
            IPatientRecordDao patientRecordDao,
            IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            _dataServicesDao = dataServicesDao;
            _dataServicesCredentialsDao = dataServicesCredentialsDao;
            _journalDao = journalDao;
            _patientRecordDao = patientRecordDao;
            _globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        public static IFactory<SendPaymentRequestService> Factory { get; set; }

        // -------------------- Public Methods --------------------
        #region Public Methods
        // --------------------------------------------------------
        public SendRequestToPayResponseWithErrorMessage SendRequestToPayRequest(int patientId,
            string patientName, 
            decimal paymentAmount, 
            string phoneNumber, 
            IDataId dataId)
        {
            // The user name from the stored data-services credentials is used as the account id
            // and goes into both PracticeDataServicesId and the Mids block of the request.
            string eTransAccountId = _dataServicesCredentialsDao.Load().UserName;

            // The account check runs before the phone check, so when both are missing only the
            // account error is reported.
            if (string.IsNullOrWhiteSpace(eTransAccountId))
            {
                return ReturnInvalidAccountError();
            }

            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return ReturnInvalidPhoneNumberError();
            }

            // CreateRequest runs outside the try below, so exceptions from loading Worldpay
            // settings or the guarantor record are not turned into error messages here and reach
            // the caller.
            RequestToPayRequest requestToPayRequest =  CreateRequest(patientId, patientName, paymentAmount, phoneNumber, dataId, eTransAccountId);

            // The catch clauses run from specific to general; the final Exception clause has to
            // stay last or the compiler rejects the more specific ones after it.
            try
            {
                // The journal write also runs inside this try, so if it throws after a 200
                // response the caller receives Failed even though the request went out.
                return GetPaymentRequestResponse(patientId, paymentAmount, phoneNumber, requestToPayRequest);
            }
            catch (ArgumentNullException ex)
            {
                return ReturnArgumentNullError(ex);
            }
            catch (InvalidOperationException ex)
            {
                return ReturnInvalidOperationError(ex);
            }
            catch (HttpRequestException ex)
            {
                // Network failures log the exception text but show the generic network message,
                // not the firewall address list.
                return ReturnDefaultError("Could not send payment request. There was an error in the network connection.\n" + ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                return ReturnTaskCanceledError(ex);
            }
            catch (Exception ex)
            {
                return ReturnDefaultError("Could not send payment request.\n" + ex.Message);
            }
        }
        // --------------------------------------------------------
        #endregion // Public Methods

        private SendRequestToPayResponseWithErrorMessage GetPaymentRequestResponse(int patientId, decimal paymentAmount, string phoneNumber, RequestToPayRequest requestToPayRequest)
        {
            SendPaymentRequestResponse result = _dataServicesDao.SendPaymentRequest(requestToPayRequest);

            // Only exactly 200 counts as success; any other code, 2xx included, takes the failure
            // path.
            if (result.statusCode == SuccessCode)
            {
                _log.Info("Successfully sent a payment request by text.");
                
                // A new connection is opened for the journal write, and the patient's primary
                // provider is looked up only after the send has succeeded.
                var connection = new Manager().CreateConnection();
                string providerId = GetProviderId(patientId);
                _journalDao.SaveRequestToPay(patientId, providerId, paymentAmount, phoneNumber, connection);

                return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Success, null);
            }

            LogErrorMessage(result);

            // The failure message lists the pay address and the data-services access address so
            // the user can check them against firewall rules.
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, 
                        CreateCheckConnectionsErrorMessage(new[] 
                        { 
                            _dataServicesDao.DsoPayAddress, 
                            _dataServicesDao.DataServicesAccessAddress 
                        }));
        }

        /// <summary>
        /// Covers a timed-out or cancelled HTTP call; the log line includes the exception message
        /// but the user message does not.
        /// </summary>
        private SendRequestToPayResponseWithErrorMessage ReturnTaskCanceledError(TaskCanceledException ex)
        {
            _log.Error("Could not send payment request. The request timed out or the user canceled the request.\n" + ex.Message);

            var message = new MessageDetails
            {
                Title = "Request to Pay",
                Message = "Request timed out or was canceled by the user",
                ActionStep = "Please check your network and/or internet connection and try again."
            };
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        private SendRequestToPayResponseWithErrorMessage ReturnInvalidOperationError(InvalidOperationException ex)
        {
            // An InvalidOperationException is reported to the user as a request that was already
            // sent, with an empty action step.
            _log.Error("Could not send payment request. The request was already sent.\n" + ex.Message);

            var message = new MessageDetails
            {
                Title = "Request to Pay",
                Message = "Request was already sent.",
                ActionStep = "" // It's explaining that it did happen so there is no need for this
            };
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        private SendRequestToPayResponseWithErrorMessage ReturnArgumentNullError(ArgumentNullException ex)
        {
            _log.Error("Could not send payment request. Request was invalid.\n" + ex.Message);

            var message = new MessageDetails
            {
                Title = "Request to Pay",
                Message = "Could not send payment request.",
                ActionStep = "Please try again. If you continue to receive this message after taking the above steps, " +
                             "contact Pelnero Support at 1-800-555-0100"
            };
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        /// <summary>
        /// Shared by the network and catch-all cases: the given text is logged, and the user sees
        /// the standard network-check message whatever the log text says.
        /// </summary>
        private SendRequestToPayResponseWithErrorMessage ReturnDefaultError(string logEntry)
        {
            _log.Error(logEntry);

            var message = CreateDefaultErrorMessage();
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        private MessageDetails CreateDefaultErrorMessage()
        {
            return new MessageDetails
            {
                Title = "Request to Pay",
                Message = "Could not send payment request.",
                ActionStep = "Please check your network and/or internet connection and try again."
            };
        }

        private MessageDetails CreateCheckConnectionsErrorMessage(System.Collections.Generic.IEnumerable<string> connections)
        {
            // Each address becomes a space, the address and a newline, so the inputs a and b give
            // " a\n b\n", appended after a blank line in the action step.
            string connectionList = connections.Aggregate(new System.Text.StringBuilder(), (current, next) => current.Append(" " + next + "\n")).ToString();

            return new MessageDetails
            {
                Title = "Request to Pay",
                Message = "Could not send payment request.",
                ActionStep = "Please check your network and/or internet connection and also ensure " +
                             "that connections to the following are allowed in your firewall settings, and try again.\n\n" + connectionList
            };
        }

        private SendRequestToPayResponseWithErrorMessage ReturnInvalidPhoneNumberError()
        {
            _log.Error("No phone number provided.");
            var message = new MessageDetails
            {
                Title = "Request to Pay",
                Message = "No phone number provided.",
                ActionStep = "Please select or enter a phone number and then proceed with sending payment request."
            };
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        private SendRequestToPayResponseWithErrorMessage ReturnInvalidAccountError()
        {
            _log.Error("eTrans account not found.");
            var message = new MessageDetails
            {
                Title = "Request to Pay",
                Message = "eTrans account not found.",
                ActionStep = "Please verify that your eTrans account is entered in Office Manager > Maintenance > Practice Setup > " +
                             "Electronic Billing Setup. If you continue to receive this message after taking the above steps, contact " +
                             "Pelnero Support at 1-800-555-0100."
            };
            return new SendRequestToPayResponseWithErrorMessage(SendRequestToPayResponse.Failed, message);
        }

        private RequestToPayRequest CreateRequest(int patientId,
            string patientName,
            decimal paymentAmount,
            string phoneNumber,
            IDataId dataId,
            string eTransId)
        {
            // The Worldpay account token, account id, acceptor id and terminal id for this data id
            // fill the Mids block below.
            GlobalWorldpaySettings globalWorldpaySettings = _globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);

            // The patient id is resolved to its guarantor record, and that record's GuidId is sent
            // as PatientGuid.
            string patientGuid = _patientRecordDao.LoadGuarantorRecord(patientId).GuidId;
            // The "g" format is the current culture's short date plus short time, stamped into the
            // note at build time.
            string pmsDateTime = DateTime.Now.ToString("g");

            return new RequestToPayRequest
            {
                PatientGuid = patientGuid,
                PracticeDataServicesId = eTransId,
                PatientName = patientName,
                PaymentAmount = paymentAmount.ToString("0.00"),
                PmsReferenceNumber = CreateReferenceNumber(patientName, patientId.ToString()),
                PushToPractice = true,
                Note = "Request to pay initiated: " + pmsDateTime,
                MessageTo = FormatPhoneNumber(phoneNumber),
                TextToPay = true,
                Mids = new MidsDto
                {
                    PracticeDataServiceId = eTransId,
                    AccountToken = globalWorldpaySettings.AccountToken,
                    AccountId = globalWorldpaySettings.AccountId,
                    AcceptorId = globalWorldpaySettings.AcceptorId,
                    TerminalId = globalWorldpaySettings.TerminalId,
                    MidRegistrationId = "0"
                }
            };
        }

        private string GetProviderId(int patientId)
        {
            return _patientRecordDao.GetPatientPrimaryProvider(patientId);
        }

        private static string FormatPhoneNumber(string phoneNumber)
        {
            // Digits are kept in order, so "(555) 123-4567" becomes "5551234567" and the method
            // returns "+15551234567". Null cannot reach here because the caller rejects null or
            // blank numbers first.
            string formattedPhoneNumber = new string(phoneNumber.Where(char.IsDigit).ToArray());
            return "+1" + formattedPhoneNumber;
        }

        private void LogErrorMessage(SendPaymentRequestResponse result)
        {
            // Logs the code, title and description of the first error. When errors is null the
            // null-conditional gives null for each part, and the concatenation prints them as
            // empty text.
            _log.Error("Could not send payment request by text. [" + result.errors?[0].code + ", " + result.errors?[0].title + ", " + result.errors?[0].description + "]");
        }

        private string CreateReferenceNumber(string patientName, string patientId)
        {
            return patientName + " " + patientId;
        }
    }
}
