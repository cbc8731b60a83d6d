/*
 * Implements the card-tokenizing step for Worldpay on top of the shared TokenizeCreditCardUseCase.
 * A request is logged with its sensitive fields masked, then sent to the Express tokenize endpoint
 * with credentials from the triPOS header data. When the tokenize call is approved with a payment
 * account id, a payment account query follows, and its first item supplies the card type, expiry
 * and last four. Each failure returns an unsuccessful TokenizedCardResponse and stores user-facing
 * MessageDetails in errorMessageDetails. BuildVaultErrorMessageDetails hands that field back, so
 * it reflects the most recent failed call on this instance.
 */
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.TriPos.Api.Tokenize;
using Address = Brivino.TriPos.Api.RequestModels.Address;

namespace Brivino.Pos.Worldpay.Core.TokenizeCreditCard
{
    public class WorldpayTokenizeCreditCardUseCase : TokenizeCreditCardUseCase
    {
        /// <summary>
        /// Title used on every error message built below.
        /// </summary>
        private static readonly string MessageTitle = BrivinoProductFactory.ApplicationName;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(WorldpayTokenizeCreditCardUseCase));

        private readonly IExpressService worldpayExpressService;
        private readonly ITriPosHeaderData triPosHeaderData;
        /// <summary>
        /// Written only on failure paths and read by BuildVaultErrorMessageDetails. It is null
        /// until the first failure and is not cleared by a later success.
        /// </summary>
        private MessageDetails errorMessageDetails;
        private readonly IJsonConvertService jsonConvertService;

        public WorldpayTokenizeCreditCardUseCase(
            IExpressService worldpayExpressService,
            IJsonConvertService jsonConvertService,
            ITriPosHeaderData triPosHeaderData,
            IMessagePresenter messagePresenter,
            ICreditCardTokenDao creditCardTokenDao,
            IConsentFormService consentFormService
        ) : base(
            messagePresenter,
            creditCardTokenDao,
            consentFormService
        )
        {
            this.jsonConvertService = jsonConvertService;
            this.triPosHeaderData = triPosHeaderData;
            this.worldpayExpressService = worldpayExpressService;
        }

        protected override TokenizedCardResponse TokenizeCreditCard(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest)
        {
            try
            {
                // The request is logged before the call, so it appears in the log even if the call
                // throws.
                LogTokenizeTransactionRequest(tokenizeCardRequest);
                var response = worldpayExpressService.TokenizeCreditCard(BuildTokenizeRequestObject(dataId, tokenizeCardRequest));
                // A failed tokenize call is reported with that call's own code and message;
                // GetTokenData can still fail later, at the query step.
                return TokenizeCreditCardSucceeded(response) 
                    ? GetTokenData(dataId, tokenizeCardRequest, response) 
                    : CreateErrorResponse(response.Response.ExpressResponseCode, response.Response.ExpressResponseMessage);
            }
            catch (System.ArgumentException ex)
            {
                // ArgumentException and its subclasses, wherever they are raised in the try, are
                // reported as a settings problem; for example, an ArgumentNullException from the
                // query step also lands here.
                log.Error("Unable to retrieve necessary settings.", ex);
                errorMessageDetails = TransactionReceiptResponseErrorsUtility.SettingsErrorMessageDetails();
                return new TokenizedCardResponse
                {
                    IsSuccessful = false
                };
            }
            catch (System.Exception e)
            {
                // nameof writes the literal text 'tokenizeCardRequest', not the request contents.
                // Any other exception, including a query step that throws, becomes a communication
                // error.
                log.ErrorFormat("The request {0} returned an error {1}", nameof(tokenizeCardRequest), e);
                errorMessageDetails = TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessageDetails();
                return new TokenizedCardResponse
                {
                    IsSuccessful = false
                };
            }
        }

        private TokenizedCardResponse CreateErrorResponse(ExpressResponseCode responseCode, string responseMessage)
        {
            // Sets the shared error details as a side effect before returning the failed response.
            CreateErrorMessageDetails(responseCode, responseMessage);
            return new TokenizedCardResponse
            {
                IsSuccessful = false
            };
        }

        private void CreateErrorMessageDetails(ExpressResponseCode responseCode, string responseMessage)
        {
            // Four codes get fixed wording. Any other code falls to the default, which embeds the
            // service's own message, so a message 'X' gives 'Error creating credit card token
            // [X]'.
            switch (responseCode)
            {
                case ExpressResponseCode.Declined:
                    errorMessageDetails = new MessageDetails
                    {
                        Message = "Declined.",
                        ActionStep = "Please retry the transaction or try a different card.",
                        Title = MessageTitle
                    };
                    break;
                case ExpressResponseCode.ExpiredCard:
                    errorMessageDetails = new MessageDetails
                    {
                        Message = "Expired card.",
                        ActionStep = "Please try a different card.",
                        Title = MessageTitle
                    };
                    break;
                case ExpressResponseCode.InvalidRequest:
                    errorMessageDetails = new MessageDetails
                    {
                        Message = "Invalid Data",
                        ActionStep = "Invalid data was sent to create token, please try again.",
                        Title = MessageTitle
                    };
                    break;
                case ExpressResponseCode.InvalidMerchantData:
                    errorMessageDetails = new MessageDetails
                    {
                        Message = "Invalid account.",
                        ActionStep = "Please check your Worldpay account settings, and try again.",
                        Title = MessageTitle
                    };
                    break;
                // Also reached when the tokenize response is Approved but has no PaymentAccountID,
                // because TokenizeCreditCardSucceeded rejects it and Approved has no case here.
                default:
                    errorMessageDetails = new MessageDetails
                    {
                        Message = "Invalid Request",
                        ActionStep = "Error creating credit card token [" + responseMessage + "]",
                        Title = MessageTitle
                    };
                    break;
            }
        }

        private TokenizedCardResponse GetTokenData(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest, ExpressTokenizedCardResponse response)
        {
            // Second round trip: the new payment account id is queried to learn the brand, expiry
            // and truncated number used in the success response.
            var tokenQueryResponse = worldpayExpressService.TokenQueryData(BuildTokenQueryRequest(dataId, response));
            if (TokenQueryDataSucceeded(tokenQueryResponse))
            {
                var successfulTokenizedCardResponse = BuildSuccessfulTokenizedCardResponse(response, tokenQueryResponse, tokenizeCardRequest.PatientData);
                LogTokenizeTransactionResponse(successfulTokenizedCardResponse);
                return successfulTokenizedCardResponse;
            }

            // A failed query is reported with the query's code and message, not the tokenize
            // call's, even though the tokenize call was approved.
            return CreateErrorResponse(tokenQueryResponse.Response.ExpressResponseCode, tokenQueryResponse.Response.ExpressResponseMessage);
        }

        private bool TokenQueryDataSucceeded(PaymentAccountQueryResponse tokenQueryDataResponse)
        {
            return tokenQueryDataResponse.Response.ExpressResponseCode == ExpressResponseCode.Approved;
        }

        private static bool TokenizeCreditCardSucceeded(ExpressTokenizedCardResponse response)
        {
            // Both conditions are needed because GetToken and BuildTokenQueryRequest dereference
            // PaymentAccount.PaymentAccountID without checks.
            return response.Response.ExpressResponseCode == ExpressResponseCode.Approved &&
                   !string.IsNullOrWhiteSpace(response.Response.PaymentAccount?.PaymentAccountID);
        }

        private ExpressPaymentAccountQueryRequest BuildTokenQueryRequest(IDataId dataId,
            ExpressTokenizedCardResponse tokenizedCardResponse)
        {
            var triPosSettings = triPosHeaderData.GetHeaderData(dataId);
            return new ExpressPaymentAccountQueryRequest()
            {
                Application = new Application()
                {
                    ApplicationID = triPosSettings.ApplicationId,
                    ApplicationName = triPosSettings.ApplicationName,
                    ApplicationVersion = triPosSettings.ApplicationVersion
                },
                Credentials = new Credentials()
                {
                    AcceptorID = triPosSettings.AcceptorId,
                    AccountID = triPosSettings.AccountId,
                    AccountToken = triPosSettings.AccountToken
                },
                PaymentAccount = new PaymentAccount()
                {
                    PaymentAccountID = tokenizedCardResponse.Response.PaymentAccount.PaymentAccountID
                }
            };
        }

        private void LogTokenizeTransactionResponse(TokenizedCardResponse tokenizedCardResponse)
        {
            // The token and last four are masked; the other fields go to the log as they are.
            log.Info(
                $"Tokenized Card Response:\r\n" +
                $"Card Type: {tokenizedCardResponse.CardType:G}\r\n" +
                $"Is Successful: {tokenizedCardResponse.IsSuccessful}\r\n" +
                $"Credit Card Token Id: {tokenizedCardResponse.CreditCardTokenId}\r\n" +
                $"Token: {Mask(tokenizedCardResponse.Token)}\r\n" +
                $"Expiration Date: {tokenizedCardResponse.ExpirationDate:MM-yyyy}\r\n" +
                $"Guarantor Id: {tokenizedCardResponse.GuarId}\r\n" +
                $"Consent Id: {tokenizedCardResponse.ConsentId}\r\n" +
                $"Last Four: {Mask(tokenizedCardResponse.LastFour)}");
        }

        private void LogTokenizeTransactionRequest(TokenizeTransactionRequest tokenizeTransactionRequest)
        {
            // A null patient data object, patient name or last four is turned into an empty string
            // before masking, since Select throws on a null source.
            log.Info(
                $"Tokenize Transaction Request:\r\n" +
                $"Card Type: {tokenizeTransactionRequest.CardType:G}\r\n" +
                $"Patient Name: {Mask(tokenizeTransactionRequest.PatientData?.PatientName ?? string.Empty)}\r\n" +
                $"Transaction Id: {tokenizeTransactionRequest.TransactionId}\r\n" +
                $"Order Id: {tokenizeTransactionRequest.OrderId}\r\n" +
                $"Last Four: {Mask(tokenizeTransactionRequest.LastFour ?? string.Empty)}");
        }

        private string Mask(string value)
        {
            // Replaces every letter and digit with '*' and keeps all other characters, so 'Jane
            // Doe-Smith' logs as '**** ***-*****', keeping the length and layout visible.
            return new string(value
                .Select(ch => char.IsLetterOrDigit(ch) ? '*' : ch)
                .ToArray());
        }

        private TokenizedCardResponse BuildSuccessfulTokenizedCardResponse(
            ExpressTokenizedCardResponse response,
            PaymentAccountQueryResponse paymentAccountQueryResponse, 
            PatientData patientData)
        {
            // GuarId is taken from the request's patient data. The token comes from the tokenize
            // response, and the other card details come from the first query item.
            return new TokenizedCardResponse
            {
                IsSuccessful = true,
                Token = GetToken(response),
                CardType = GetCardType(paymentAccountQueryResponse),
                ExpirationDate = GetExpirationDate(paymentAccountQueryResponse),
                GuarId = patientData.GuarantorId,
                LastFour = GetLastFour(paymentAccountQueryResponse)
            };
        }

        private string GetLastFour(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // Uses the same rule as ParseLastFour: the final four characters of the truncated
            // number, or an empty string if there are fewer than four.
            return ParseLastFour(paymentAccountQueryResponse.Response.QueryData.Items[0].TruncatedCardNumber);
        }

        private static System.DateTime GetExpirationDate(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // The expiry is the first day of the month, so month 11 and year 26 give 1 November
            // 2026.
            return new System.DateTime(GenerateFourDigitYear(paymentAccountQueryResponse),
                paymentAccountQueryResponse.Response.QueryData.Items[0].ExpirationMonth, 1);
        }

        private static int GenerateFourDigitYear(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // Adds 2000 to the two-digit year from the query.
            return paymentAccountQueryResponse.Response.QueryData.Items[0].ExpirationYear + 2000;
        }

        private static CreditCardType GetCardType(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // The card type is derived from the query item's PaymentBrand by
            // CreditCardTypeUtility.
            return CreditCardTypeUtility.GetCardType(paymentAccountQueryResponse.Response.QueryData.Items[0].PaymentBrand);
        }

        private static string GetToken(ExpressTokenizedCardResponse response)
        {
            return response.Response.PaymentAccount.PaymentAccountID;
        }

        private string ParseLastFour(string accountNumber)
        {
            // 'xxxx1111' gives '1111'; null, blank or three-character input gives an empty string.
            return !string.IsNullOrWhiteSpace(accountNumber) && accountNumber.Length > 3
                ? accountNumber.Substring(accountNumber.Length - 4)
                : string.Empty;
        }

        private ExpressTokenizeRequest BuildTokenizeRequestObject(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest)
        {
            // Settings are read on each call from the data id; if this throws ArgumentException,
            // TokenizeCreditCard reports a settings error.
            var triPosSettings = triPosHeaderData.GetHeaderData(dataId);
            // The order id is sent as the payment account reference number, and the transaction id
            // travels in Transaction. Billing name and zip are passed through FormatUtility, which
            // receives null when patient data is missing.
            return new ExpressTokenizeRequest()
            {
                Application = new Application()
                {
                    ApplicationID = triPosSettings.ApplicationId,
                    ApplicationName = triPosSettings.ApplicationName,
                    ApplicationVersion = triPosSettings.ApplicationVersion
                },
                Credentials = new Credentials()
                {
                    AcceptorID = triPosSettings.AcceptorId,
                    AccountID = triPosSettings.AccountId,
                    AccountToken = triPosSettings.AccountToken
                },
                Address = new Address()
                {
                    BillingName = FormatUtility.FormatPatientName(tokenizeCardRequest.PatientData?.PatientName),
                    BillingPostalCode = FormatUtility.FormatZip(tokenizeCardRequest.PatientData?.ZipCode)
                },
                PaymentAccount = new PaymentAccount
                {
                    PaymentAccountReferenceNumber = tokenizeCardRequest.OrderId,
                    PaymentAccountType = "0"
                },
                Transaction = new Transaction
                {
                    TransactionID = tokenizeCardRequest.TransactionId
                }
            };
        }

        protected override MessageDetails BuildVaultErrorMessageDetails()
        {
            // Returns the details stored by the latest failed TokenizeCreditCard call on this
            // instance.
            return errorMessageDetails;
        }
    }
}
