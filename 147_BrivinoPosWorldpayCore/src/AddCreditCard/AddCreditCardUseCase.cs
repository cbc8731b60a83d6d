/*
 * Saves a patient's card by running a fixed-amount pre-authorization on the payment device,
 * turning an approved, non-contactless result into a token, and then voiding the authorization
 * with a reversal request. Execute runs the whole flow on a background task while the calling
 * thread shows the device status, and the flow closes that status itself when it ends. The order
 * id generated at the start is sent as the ticket number and copied back onto the authorization
 * response, which both the token request and the reversal read. Declines, errors and contactless
 * cards end with a message and an unsuccessful response instead of a token.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.AddCreditCard;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using System;
using System.Threading.Tasks;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Brivino.Pos.Worldpay.Core.AddCreditCard
{
    public class AddCreditCardUseCase : IAddCreditCardUseCase
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ITokenizeCreditCardUseCase tokenizeCreditCardUseCase;
        private readonly ICreditCardTransactionReceiptPresenter creditCardTransactionReceiptPresenter;
        private readonly IPrintOptionsService printOptionsService;
        private readonly IMessagePresenter messagePresenter;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(AddCreditCardUseCase));
        
        public AddCreditCardUseCase(ITriPosService triPosService, ITriPosHeaderData triPosHeaderData,
            ITokenizeCreditCardUseCase tokenizeCreditCardUseCase,
            ICreditCardTransactionReceiptPresenter creditCardTransactionReceiptPresenter,
            IPrintOptionsService printOptionsService, IMessagePresenter messagePresenter,
            ILocalWorldpaySettingsDao localWorldpaySettingsDao, IOrderIdGenerator orderIdGenerator,
            IDeviceStatusPresenter deviceStatusPresenter, ISignatureDao signatureDao,
            IPosFeatureFlipperDao posFeatureFlipperDao)
        {
            this.orderIdGenerator = orderIdGenerator;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            this.tokenizeCreditCardUseCase = tokenizeCreditCardUseCase;
            this.creditCardTransactionReceiptPresenter = creditCardTransactionReceiptPresenter;
            this.printOptionsService = printOptionsService;
            this.messagePresenter = messagePresenter;
        }

        /// <summary>
        /// The save starts before PresentDeviceStatus is called, so the flow is already running
        /// while the status is shown; Wait then blocks until the flow has closed that status and
        /// produced a result. Exceptions inside the try of ExecuteSaveCard are caught there, but
        /// one from GenerateOrderId, which runs before the try, would surface from Wait as an
        /// AggregateException.
        /// </summary>
        public TokenizedCardResponse Execute(IDataId dataId, PatientData patientData)
        {
            var saveCardTask = new Task<TokenizedCardResponse>(() => ExecuteSaveCard(dataId, patientData));

            saveCardTask.Start();

            deviceStatusPresenter.PresentDeviceStatus();

            saveCardTask.Wait();

            return saveCardTask.Result;
        }

        private TokenizedCardResponse ExecuteSaveCard(IDataId dataId, PatientData patientData)
        {
            // Generated once so the authorization's ticket number, the round-tripped response
            // OrderId, the token request and the reversal all carry the same value.
            var orderId = orderIdGenerator.GenerateOrderId();
            try
            {
                var authResponse = ProcessPreAuthorization(dataId, patientData, orderId);

                // The reversal runs after TokenizeCard returns, and a failed reversal is only
                // logged, so the token response is returned either way.
                if (authResponse.IsApproved && !isContactless(authResponse))
                {
                    var response = TokenizeCreditCard(dataId, patientData, authResponse, orderId);
                    
                    ReverseAuthorizationRequest(dataId, authResponse);

                    return response;
                }

                // An approved contactless authorization is reversed on this path before the message.
                if (authResponse.IsApproved)
                {
                    // OrderId must be copied onto the response first, because BuildReversalRequest
                    // sends response.OrderId as the ticket number.
                    RoundTripOrderId(authResponse, orderId);
                    ReverseAuthorizationRequest(dataId, authResponse);
                }

                // Reached for declines, errors and approved contactless cards; afterwards the
                // method falls through to the unsuccessful response.
                DisplayPreAuthDeclinedAndErrorMessages(dataId, patientData, authResponse);

            }
            catch (TriPosException ex)
            {
                // triPOS failures show their own message, while any other exception is only logged
                // and the user sees no message.
                DisplayTriPosException(ex.Message);
            }
            catch
            {
                log.Error("Unhandled exception");
            }
            finally
            {
                // Runs on every exit from the try, including caught exceptions, and closes the
                // status that Execute presented.
                deviceStatusPresenter.CloseDeviceStatus();
            }

            return new TokenizedCardResponse
            {
                IsSuccessful = false
            };
        }

        private void DisplayTriPosException(string message)
        {
            log.Error(message);

            messagePresenter.DisplayErrorMessage(
                new MessageDetails()
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = message
                });
        }

        /// <summary>
        /// Exact, case-sensitive match on the entry mode; any other value, including null, counts
        /// as not contactless.
        /// </summary>
        static bool isContactless(Brivino.TriPos.Api.ResponseModels.AuthorizationResponse response)
        {
            return response.EntryMode == "ContactlessMsd";
        }

        /// <summary>
        /// Sets response.OrderId first because BuildTokenizeRequest reads it, and the later
        /// reversal reads the same mutated response.
        /// </summary>
        private TokenizedCardResponse TokenizeCreditCard(IDataId dataId, PatientData patientData, AuthorizationResponse response, string orderId)
        {
            RoundTripOrderId(response, orderId);

            var request = BuildTokenizeRequest(response, patientData);

            return tokenizeCreditCardUseCase.TokenizeCard(dataId, request);
        }

        private AuthorizationResponse ProcessPreAuthorization(IDataId dataId, PatientData patientData, string orderId)
        {
            // Tells the status presenter the device is ready before the authorization request is
            // built and sent.
            deviceStatusPresenter.DeviceIsReadyForPreAuthorization();

            var authorizationRequest = BuildAuthorizationRequest(dataId, patientData, orderId);

            return triPosService.Authorization(patientData, authorizationRequest, triPosHeaderData.GetHeaderData(dataId));
        }

        /// <summary>
        /// Best effort: a declined reversal is logged as a warning and any exception is logged and
        /// swallowed, so callers carry on as if it had run.
        /// </summary>
        private void ReverseAuthorizationRequest(IDataId dataId, AuthorizationResponse response)
        {
            try
            {
                var request = BuildReversalRequest(dataId, response);

                var reversalResponse = triPosService.Reversal(request, triPosHeaderData.GetHeaderData(dataId));

                if (!reversalResponse.IsApproved)
                {
                    log.Warn("Reversing authorization was not approved");
                }
            }
            catch (Exception ex)
            {
                log.Warn("Unable to reverse authorization", ex);
            }
        }

        private ExpressVoidRequest BuildReversalRequest(IDataId dataId, AuthorizationResponse response)
        {
            // TransactionId fills both ReferenceNumber and TransactionId, TotalAmount reverses the
            // full authorized amount, and LaneId is reloaded from the local settings for this data
            // id.
            var expressVoidRequest = new ExpressVoidRequest
            {
                TransactionAmount = response.TotalAmount,
                LaneId = localWorldpaySettingsDao.Load(dataId).LaneId,
                ReferenceNumber = response.TransactionId,
                TicketNumber = response.OrderId,
                TransactionId = response.TransactionId
            };

            return expressVoidRequest;
        }

        private void DisplayPreAuthDeclinedAndErrorMessages(IDataId dataId, PatientData patientData, AuthorizationResponse response)
        {
            // The converter maps the raw authorization into a result type and error details, which
            // pick one of the three displays below.
            var receiptConvert = new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao);
            var transactionReceiptResponse = receiptConvert.ConvertAuthorizationResponse(response, dataId, patientData);

            // A decline is shown as a transaction result with the saved print options and this
            // data id's default option.
            if (transactionReceiptResponse.ResultType == TransactionResultType.NotApproved)
            {
                creditCardTransactionReceiptPresenter.DisplayTransactionResults(transactionReceiptResponse,
                    printOptionsService.Load(), printOptionsService.GetDefaultOption(dataId), patientData);
            }
            else if (transactionReceiptResponse.ResultType == TransactionResultType.Error && isContactless(response))
            {
                // An error on a contactless card gets a fixed prompt to swipe or insert instead of
                // the converter's details.
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails()
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = @"Unsupported action for saving a card.",
                        ActionStep = "Please swipe or insert card."
                    });
            }
            else
            {
                // Any other result type shows the converter's ErrorMessageDetails.
                messagePresenter.DisplayErrorMessage(transactionReceiptResponse.ErrorMessageDetails);
            }
        }

        /// <summary>
        /// Overwrites whatever OrderId the response carried with the generated one, changing the
        /// response object that the token and reversal steps share.
        /// </summary>
        private static void RoundTripOrderId(AuthorizationResponse response, string orderId)
        {
            response.OrderId = orderId;   // roundt trip the orderid
        }

        private TokenizeTransactionRequest BuildTokenizeRequest(AuthorizationResponse response, PatientData patientData)
        {
            // CardType comes from the card logo and LastFour from the account number; OrderId must
            // already have been round-tripped.
            return new TokenizeTransactionRequest
            {
                CardType = CreditCardTypeUtility.GetCardType(response.CardLogo),
                LastFour = ParseLastFour(response.AccountNumber),
                OrderId = response.OrderId,
                TransactionId = response.TransactionId,
                PatientData = patientData
            };
        }

        /// <summary>
        /// Returns the last four characters when there are at least four, e.g. 4111111111111111
        /// gives 1111; null, whitespace or strings of up to three characters give an empty string.
        /// </summary>
        private string ParseLastFour(string accountNumber)
        {
            if (!string.IsNullOrWhiteSpace(accountNumber) && accountNumber.Length > 3)
            {
                return accountNumber.Substring(accountNumber.Length - 4);
            }

            return string.Empty;
        }

        private AuthorizationRequest BuildAuthorizationRequest(IDataId dataId, PatientData patientData, string orderId)
        {
            // The transaction amount is fixed at 2.0, the reference number is built from the order
            // id and patient name, and the ticket number is the order id itself.
            var request = new AuthorizationRequest
            {
                LaneId = localWorldpaySettingsDao.Load(dataId).LaneId,
                TransactionAmountDecimal = 2.0m,
                ReferenceNumber = FormatUtility.BuildReferenceNumber(orderId, patientData.PatientName),
                TicketNumber = orderId
            };

            return request;
        }
    }
}
