/*
 * Turns triPOS transaction responses (sale, refund, authorization, saved-card sale, return and
 * void) into a TransactionReceiptResponse for the POS. Each public Convert method follows the same
 * pipeline. It loads the lane id from local Worldpay settings into the laneId field and derives a
 * result type from the terminal response. It then builds either an approved CreditCardReceipt or
 * error details, and sets the response message last. Receipts come from one shared builder that
 * fills header fields, receipt values, tags, a result message and, for patient entities, a stored
 * signature. Deriving the result type can rewrite the response's StatusCode, and every later step
 * reads the rewritten value.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Receipt
{
    public class TriPosReceiptConverter
    {
        /// <summary>
        /// Used to record failed signature saves, missing payment types and unparseable transaction
        /// dates; none of these stops the conversion.
        /// </summary>
        protected readonly ILog Log = Logging.Logging.MakeLogger(typeof(TriPosReceiptConverter));

        private readonly SignatureConverter signatureConverter;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        /// <summary>
        /// Instance state overwritten at the start of every Convert call and read only when
        /// building PinPadError and None error details, so concurrent calls on one instance share
        /// this value.
        /// </summary>
        private int laneId;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;

        /// <summary>
        /// Stores the collaborators as given; the settings DAO supplies the lane id, and the
        /// feature flipper supplies the provider for each result.
        /// </summary>
        public TriPosReceiptConverter(SignatureConverter signatureConverter, ILocalWorldpaySettingsDao localWorldpaySettingsDao, IPosFeatureFlipperDao posFeatureFlipperDao)
        {
            this.signatureConverter = signatureConverter;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
        }

        /// <summary>
        /// The lane id is loaded before anything else because error details built later may need
        /// it. A null response throws TriPosReceiptConverterException from
        /// GetTransactionReceiptResponse. The receipt amount is the response's TotalAmount.
        /// </summary>
        public TransactionReceiptResponse ConvertSalesResponse(SaleResponse salesResponse, IDataId dataId,
            NamedReceiptBase namedReceiptEntity)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(salesResponse);

            // Only the Error result type counts as failure, so a declined (NotApproved) response
            // still gets a receipt, printed with "TRANSACTION NOT APPROVED".
            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateCreditCardReceipt(salesResponse, transactionReceiptResponse, dataId, namedReceiptEntity);
            }
            else
            {
                CreateErrorMessage(salesResponse, transactionReceiptResponse);
            }

            // Runs in both branches and after them; for a Failed status it also replaces
            // ErrorMessageDetails as a side effect of building the declined message.
            CreateResponseMessage(salesResponse, transactionReceiptResponse);

            return transactionReceiptResponse;
        }

        /// <summary>
        /// Same pipeline as sales; the receipt amount is TotalAmount, and a signature is stored
        /// only if the named entity turns out to be PatientData.
        /// </summary>
        public TransactionReceiptResponse ConvertRefundResponse(RefundResponse refundResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(refundResponse);

            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateCreditCardReceipt(refundResponse, transactionReceiptResponse, dataId, namedReceiptEntity);
            }
            else
            {
                CreateErrorMessage(refundResponse, transactionReceiptResponse);
            }

            CreateResponseMessage(refundResponse, transactionReceiptResponse);

            return transactionReceiptResponse;

        }

        /// <summary>
        /// Takes PatientData directly, so an included signature can always be stored when the
        /// receipt is built.
        /// </summary>
        public TransactionReceiptResponse ConvertAuthorizationResponse(AuthorizationResponse authorizationResponse,
            IDataId dataId, PatientData patientData)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(authorizationResponse);

            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateCreditCardReceipt(authorizationResponse, transactionReceiptResponse, dataId, patientData);
            }
            else
            {
                CreateErrorMessage(authorizationResponse, transactionReceiptResponse);
            }

            CreateResponseMessage(authorizationResponse, transactionReceiptResponse);

            return transactionReceiptResponse;

        }

        /// <summary>
        /// Differs from ConvertSalesResponse only in the receipt builder, which records
        /// ApprovedAmount instead of TotalAmount.
        /// </summary>
        public TransactionReceiptResponse ConvertSavedCardResponse(SaleResponse saleResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(saleResponse);

            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateSavedCardCreditCardReceipt(saleResponse, transactionReceiptResponse, dataId, namedReceiptEntity);
            }
            else
            {
                CreateErrorMessage(saleResponse, transactionReceiptResponse);
            }

            CreateResponseMessage(saleResponse, transactionReceiptResponse);

            return transactionReceiptResponse;
        }

        /// <summary>
        /// Unlike the other conversions, an approved return produces a receipt only when the named
        /// entity is PatientData; otherwise ApprovedReceipt is left unset.
        /// </summary>
        public TransactionReceiptResponse ConvertReturnResponse(ReturnResponse returnResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(returnResponse);

            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateReturnCreditCardReceipt(returnResponse, transactionReceiptResponse, dataId, namedReceiptEntity);
            }
            else
            {
                CreateErrorMessage(returnResponse, transactionReceiptResponse);
            }

            CreateResponseMessage(returnResponse, transactionReceiptResponse);

            return transactionReceiptResponse;
        }           

        private void CreateResponseMessage(BaseTransactionResponse salesResponse, TransactionReceiptResponse transactionReceiptResponse)
        {
            transactionReceiptResponse.ResponseMessage = GetResponseMessage(salesResponse, transactionReceiptResponse);
        }

        /// <summary>
        /// NotApproved and Approved both count as success here; only Error routes to error details.
        /// </summary>
        private bool ResponseIsSuccessFull(TransactionReceiptResponse transactionReceiptResponse)
        {
            return transactionReceiptResponse.ResultType != TransactionResultType.Error;
        }

        /// <summary>
        /// Computing ResultType here may change the response's StatusCode (see
        /// FixStatusCodeForV1TriPos), so this must run before any error or message mapping.
        /// </summary>
        private TransactionReceiptResponse GetTransactionReceiptResponse(BaseTransactionResponse transactionResponse)
        {
            if (transactionResponse == null)
            {
                throw new TriPosReceiptConverterException("Transaction response cannot be null");
            }

            return new TransactionReceiptResponse(posFeatureFlipperDao.GetPosProvider())
            {
                ResultType = GetResultFromTerminalReceipt(transactionResponse),                
            };
        }

        private void CreateErrorMessage(BaseTransactionResponse transactionResponse, TransactionReceiptResponse transactionReceiptResponse)
        {
            transactionReceiptResponse.ErrorMessageDetails = GetErrorDetailsFromTransactionResponse(transactionResponse);
        }

        /// <summary>
        /// Maps the terminal status code to user-facing error details. Failed and DeviceBusy share
        /// one mapping, as do both unknown-card codes. PinPadError and None include the current
        /// laneId and the first available error text. Any unlisted code falls to the default, which
        /// passes the enum name ("G" format gives the member name, or the number if the value is
        /// undefined).
        /// </summary>
        private MessageDetails GetErrorDetailsFromTransactionResponse(BaseTransactionResponse transactionResponse)
        {
            switch (transactionResponse.StatusCode)
            {
                case StatusCode.Failed:
                case StatusCode.DeviceBusy:
                    return TriPosErrorConverter.CreateFailedError(transactionResponse);
                case StatusCode.HostTimeout:
                    return TriPosErrorConverter.CreateHostError();
                case StatusCode.SAFTimeout:
                    return TriPosErrorConverter.CreateTimeoutError();
                case StatusCode.CardError:
                    return TriPosErrorConverter.CreateCardError();
                case StatusCode.UnknownCard:
                case StatusCode.UnkownCardTypeManual:
                    return TriPosErrorConverter.CreateUnknownCardError();
                case StatusCode.Cancelled:
                    return TriPosErrorConverter.CreateCanceledError();
                case StatusCode.ChipError:
                    return TriPosErrorConverter.CreateChipError();            
                case StatusCode.PinPadError:
                    return TriPosErrorConverter.CreatePinPadError(laneId, GetErrorMessage(transactionResponse));
                case StatusCode.SwipedCardIsChipCapable:
                    return TriPosErrorConverter.CreateSwipedCardIsChipCapableError();
                case StatusCode.ApprovedByMerchant:
                    return TriPosErrorConverter.CreateApprovedByMerchantError();
                case StatusCode.ChipReaderError:
                    return TriPosErrorConverter.CreateChipReaderError();
                case StatusCode.UseChipReader:
                    return TriPosErrorConverter.CreateUseChipReaderError();
                case StatusCode.UseMagneticStripe:
                    return TriPosErrorConverter.CreateUseMagneticStripeError();
                case StatusCode.CardRemoved:
                    return TriPosErrorConverter.CreateCardRemovedError();            
                case StatusCode.CardBlocked:
                    return TriPosErrorConverter.CreateCardBlockedError();
                case StatusCode.CardNotSupported:
                    return TriPosErrorConverter.CreateCardNotSupportedError();
                case StatusCode.BadCard:
                    return TriPosErrorConverter.CreateBadCardError();
                case StatusCode.CandidateListEmpty:
                    return TriPosErrorConverter.CreateCandidateListEmptyError();
                case StatusCode.IssuerAuthenticationFailed:
                    return TriPosErrorConverter.CreateIssuerAuthenticationFailedError();
                case StatusCode.CardDataEncryptionNotEnabled:
                    return TriPosErrorConverter.CreateCardDataEncryptionNotEnabledError();
                case StatusCode.ApprovedExceptCashback:
                    return TriPosErrorConverter.CreateApprovedExceptCashBackError();
                case StatusCode.ApplicationBlocked:
                    return TriPosErrorConverter.CreateApplicationBlockedError();
                case StatusCode.None:
                    return TriPosErrorConverter.CreateNoneError(laneId, GetErrorMessage(transactionResponse));
                default:
                    return TriPosErrorConverter.CreateUnknownError(transactionResponse.StatusCode.ToString("G"));
            }
        }

        /// <summary>
        /// Prefers the first entry of Errors, then the top-level ExceptionMessage. For example, an
        /// empty Errors list with ExceptionMessage "  " gives "Unknown". An
        /// Errors[0].ExceptionMessage that is null or blank is returned as it is, without the
        /// fallback.
        /// </summary>
        private string GetErrorMessage(BaseTransactionResponse transactionResponse)
        {
            if (transactionResponse.Errors?.Count > 0)
            {
                return transactionResponse.Errors[0].ExceptionMessage;
            }
            if (string.IsNullOrWhiteSpace(transactionResponse.ExceptionMessage))
            {
                return "Unknown";
            }
            return transactionResponse.ExceptionMessage;
        }

        /// <summary>
        /// Shared by sale, refund and authorization; the amount recorded is TotalAmount.
        /// </summary>
        private void CreateCreditCardReceipt(BaseTransactionResponse response, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            var creditCardReceipt = CreateBaseCreditCardReceipt(response, transactionReceiptResponse, dataId, namedReceiptEntity);
            creditCardReceipt.Amount = response.TotalAmount;
            creditCardReceipt.OrderId = response.OrderId;
            transactionReceiptResponse.ApprovedReceipt = creditCardReceipt;
        }

        /// <summary>
        /// Saved-card sales record ApprovedAmount, which can differ from TotalAmount, for example
        /// when only part of the total is approved.
        /// </summary>
        private void CreateSavedCardCreditCardReceipt(SaleResponse refundResponse, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            var creditCardReceipt = CreateBaseCreditCardReceipt(refundResponse, transactionReceiptResponse, dataId, namedReceiptEntity);
            creditCardReceipt.Amount = refundResponse.ApprovedAmount;
            creditCardReceipt.OrderId = refundResponse.OrderId;
            transactionReceiptResponse.ApprovedReceipt = creditCardReceipt;
        }

        /// <summary>
        /// The provider on the receipt is always Worldpay, whatever the feature flipper returns for
        /// the response. Date parsing, type mapping and last-four extraction fall back to defaults
        /// instead of throwing. The signature step runs last because it may mark the result with
        /// GetSignatureFailed.
        /// </summary>
        private CreditCardReceipt CreateBaseCreditCardReceipt(BaseTransactionResponse transactionResponse, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            var creditCardReceipt = new CreditCardReceipt(PosProvider.Worldpay)
            {
                TransactionDateTime = ParseTransactionDate(transactionResponse.TransactionDateTime),
                TransactionType = ParseTransactionType(transactionResponse.Type),
                CardType = CreditCardTypeUtility.GetCardType(transactionResponse.CardLogo),
                TransactionNumber = transactionResponse.TransactionId,
                LastFour = ParseLastFour(transactionResponse.AccountNumber),
                DataId = dataId,
            };

            AddReceiptDataValues(transactionResponse, creditCardReceipt);
            AddTagsValues(transactionResponse, creditCardReceipt);
            AddResultMessage(creditCardReceipt, transactionReceiptResponse.ResultType);
            AddSignature(transactionResponse, creditCardReceipt, transactionReceiptResponse, dataId, namedReceiptEntity);
           
            return creditCardReceipt;
        }

        /// <summary>
        /// A signature is saved only when the entity is PatientData and the terminal reports
        /// SignatureIncluded; in every other case SignatureDataId stays unset.
        /// </summary>
        private void AddSignature(BaseTransactionResponse transactionResponse, CreditCardReceipt creditCardReceipt, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            var patientData = namedReceiptEntity as PatientData;            
            if (patientData != null && transactionResponse.Signature?.SignatureStatusCode == SignatureStatusCode.SignatureIncluded)
            {
                creditCardReceipt.SignatureDataId = BuildSignature(transactionResponse, transactionReceiptResponse, dataId, patientData);                
            }
        }

        /// <summary>
        /// Only SignatureConverterException is caught; it is logged, flagged on the result and
        /// turned into a null id, so the receipt is still returned. Other exceptions propagate out
        /// of the Convert call.
        /// </summary>
        private IDataId BuildSignature(BaseTransactionResponse transactionResponse, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId,
            PatientData patientData)
        {
            try
            {
                return signatureConverter.Execute(transactionResponse.Signature, dataId, patientData);
            }
            catch (SignatureConverterException e)
            {
                Log.Error($"Unable to save signature to database: {e}");
                transactionReceiptResponse.GetSignatureFailed = true;
                return null;
            }
        }
      
        /// <summary>
        /// Only the Approved result prints the thank-you text; a NotApproved receipt prints
        /// "TRANSACTION NOT APPROVED".
        /// </summary>
        private static void AddResultMessage(CreditCardReceipt creditCardReceipt, TransactionResultType transactionResultType)
        {
            var resultMessage = transactionResultType == TransactionResultType.Approved ? "APPROVED - THANK YOU" : "TRANSACTION NOT APPROVED";
            creditCardReceipt.AddValue(ReceiptTypes.ResultMessage, resultMessage);
        }

        /// <summary>
        /// Adds the EMV, application-name, AID, manual-entry, signature-required and PIN flags as
        /// receipt values.
        /// </summary>
        private static void AddReceiptDataValues(BaseTransactionResponse transactionResponse, CreditCardReceipt creditCardReceipt)
        {                                    
            AddIsEmv(transactionResponse.Emv, creditCardReceipt);
            AddPreferredName(transactionResponse, creditCardReceipt);
            AddAid(transactionResponse, creditCardReceipt);
            AddIsManual(transactionResponse.EntryMode, creditCardReceipt);
            AddIsCustomerSignatureRequired(transactionResponse, creditCardReceipt);
            AddIsPinVerified(transactionResponse.PinVerified, creditCardReceipt);
        }

        /// <summary>
        /// Neither this nor AddIsCustomerSignatureRequired checks the other, so a receipt can carry
        /// both the no-signature text and the signature-required values.
        /// </summary>
        private static void AddIsPinVerified(bool salesResponsePinVerified, CreditCardReceipt creditCardReceipt)
        {            
            if (salesResponsePinVerified)
            {
                creditCardReceipt.AddValue(ReceiptTypes.NoSignatureRequired, "SIGNATURE NOT REQUIRED");
            }            
        }

        /// <summary>
        /// Applies only to approved responses. Each signature status listed adds both the
        /// signature-required flag and the signature line. A null Signature makes the switch value
        /// null, which matches no case and adds nothing.
        /// </summary>
        private static void AddIsCustomerSignatureRequired(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {
            if (salesResponse.IsApproved)
            {
                switch (salesResponse.Signature?.SignatureStatusCode)
                {
                    case SignatureStatusCode.RequestNotEnabled:
                    case SignatureStatusCode.SignatureRequested:
                    case SignatureStatusCode.SignatureIncluded:                        
                    case SignatureStatusCode.SignatureNotIncluded:                        
                    case SignatureStatusCode.SignatureCompressed:                        
                    case SignatureStatusCode.SignatureExpired:                        
                    case SignatureStatusCode.SignatureCanceled:
                    case SignatureStatusCode.SignatureNotAvailable:
                        creditCardReceipt.AddValue(ReceiptTypes.CustomerSignatureRequired, true);
                        creditCardReceipt.AddValue(ReceiptTypes.SignatureLine, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Cryptogram, entry mode, response code and approval number go in as tag data, while
        /// reference number and payment type go in as receipt values.
        /// </summary>
        private void AddTagsValues(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {            
            AddCryptoGram(salesResponse, creditCardReceipt);
            AddEntryMode(salesResponse.EntryMode, creditCardReceipt);            
            AddExpressResponse(salesResponse, creditCardReceipt);
            AddApprovalNumber(salesResponse.ApprovalNumber, creditCardReceipt);
            AddReferenceNumber(salesResponse.TransactionId, creditCardReceipt);
            AddPaymentType(salesResponse.PaymentType, creditCardReceipt);
        }

        private void AddPaymentType(string paymentType, CreditCardReceipt creditCardReceipt)
        {                        
            creditCardReceipt.AddValue(ReceiptTypes.PaymentType, GetPaymentType(paymentType));
        }

        /// <summary>
        /// Null and blank values are both logged, but only null becomes "None"; an empty or
        /// whitespace string is returned unchanged, so "" is logged and still printed as "".
        /// </summary>
        private string GetPaymentType(string paymentType)
        {
            if (string.IsNullOrWhiteSpace(paymentType))
            {
                Log.Error("PaymentType is empty.");
            }
            return paymentType ?? "None";
        }

        /// <summary>
        /// The reference number is the same TransactionId that the base builder stores as
        /// TransactionNumber.
        /// </summary>
        private static void AddReferenceNumber(string salesResponseTransactionId, CreditCardReceipt creditCardReceipt)
        {            
            creditCardReceipt.AddValue(ReceiptTypes.ReferenceNumber, salesResponseTransactionId);                    
        }

        private static void AddApprovalNumber(string salesResponseApprovalNumber, CreditCardReceipt creditCardReceipt)
        {
            if (!string.IsNullOrWhiteSpace(salesResponseApprovalNumber))
            {
                creditCardReceipt.AddTagsData("Approval Number", salesResponseApprovalNumber);                                         
            }
        }

        /// <summary>
        /// Combines the numeric code and message. For example, code 5 with message "Declined" gives
        /// "05/Declined". A negative code with that message gives "/Declined". A negative code with
        /// no message adds no tag at all.
        /// </summary>
        private static void AddExpressResponse(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {
            if (salesResponse.ProcessorResponse != null)
            {
                var expressResponse = string.Empty;
                if ((int) salesResponse.ProcessorResponse.ExpressResponseCode > -1)
                {
                    expressResponse += $"{(int) salesResponse.ProcessorResponse.ExpressResponseCode:D2}";
                }

                if (!string.IsNullOrWhiteSpace(salesResponse.ProcessorResponse.ExpressResponseMessage))
                {
                    expressResponse += $"/{salesResponse.ProcessorResponse.ExpressResponseMessage}";
                }

                if (!string.IsNullOrWhiteSpace(expressResponse))
                {
                    creditCardReceipt.AddTagsData("Response Code", expressResponse);                    
                }
            }
        }

        private static void AddIsManual(string entryMode, CreditCardReceipt creditCardReceipt)
        {            
            // The comparison ignores case under the current culture; a null entry mode compares as
            // unequal, so the flag is false.
            creditCardReceipt.AddValue(ReceiptTypes.IsManual, string.Compare(entryMode, "Keyed", StringComparison.CurrentCultureIgnoreCase) == 0);                    
        }

        private static void AddEntryMode(string salesResponseEntryMode, CreditCardReceipt creditCardReceipt)
        {
            // The Entry tag is omitted when the mode is null, empty, or "Unknown" in any case.
            if (!string.IsNullOrEmpty(salesResponseEntryMode) && string.Compare("Unknown", salesResponseEntryMode, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                creditCardReceipt.AddTagsData("Entry", salesResponseEntryMode);
            }
        }

        /// <summary>
        /// The EMV flag depends only on whether an Emv object is present, not on any of its fields.
        /// </summary>
        private static void AddIsEmv(Emv salesResponseEmv, CreditCardReceipt creditCardReceipt)
        {
            if (salesResponseEmv != null)
            {
                creditCardReceipt.AddValue(ReceiptTypes.IsEmv, true);
            }
        }

        /// <summary>
        /// ApplicationPreferredName wins; ApplicationLabel is used only when the preferred name is
        /// null or empty, and nothing is added if both are.
        /// </summary>
        private static void AddPreferredName(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {
            if (!string.IsNullOrEmpty(salesResponse.Emv?.ApplicationPreferredName))
            {
                creditCardReceipt.AddValue(ReceiptTypes.PreferredName, salesResponse.Emv?.ApplicationPreferredName);
            }
            else if (!string.IsNullOrEmpty(salesResponse.Emv?.ApplicationLabel))
            {
                creditCardReceipt.AddValue(ReceiptTypes.PreferredName, salesResponse.Emv?.ApplicationLabel);
            }
        }
       
        private static void AddAid(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {
            if (!string.IsNullOrEmpty(salesResponse.Emv?.ApplicationIdentifier))
            {
                creditCardReceipt.AddValue(ReceiptTypes.Aid, salesResponse.Emv?.ApplicationIdentifier);
            }
        }

        /// <summary>
        /// The cryptogram is added as tag data under an empty label.
        /// </summary>
        private static void AddCryptoGram(BaseTransactionResponse salesResponse, CreditCardReceipt creditCardReceipt)
        {
            if (!string.IsNullOrEmpty(salesResponse.Emv?.Cryptogram))
            {
                creditCardReceipt.AddTagsData(string.Empty, salesResponse.Emv?.Cryptogram);
            }
        }

        /// <summary>
        /// IsApproved takes priority over any status code. Otherwise, after normalizing, only
        /// Failed means a decline, and every other status is an Error. For example, DeviceBusy with
        /// an ExpressResponseCode of TimeOut is rewritten to Failed and so yields NotApproved.
        /// </summary>
        private static TransactionResultType GetResultFromTerminalReceipt(BaseTransactionResponse salesResponse)
        {
            if (salesResponse.IsApproved) return TransactionResultType.Approved;
            
            FixStatusCodeForV1TriPos(salesResponse);

            if (salesResponse.StatusCode == StatusCode.Failed)
            {
                return TransactionResultType.NotApproved;
            }

            return TransactionResultType.Error;
        }

        /// <summary>
        /// Mutates the response passed in, so the later error mapping and response message both see
        /// Failed instead of DeviceBusy.
        /// </summary>
        private static void FixStatusCodeForV1TriPos(BaseTransactionResponse salesResponse)
        {
            if (salesResponse.StatusCode == StatusCode.DeviceBusy && salesResponse.ProcessorResponse?.ExpressResponseCode == ExpressResponseCode.TimeOut)
            {
                salesResponse.StatusCode = StatusCode.Failed;
            }
        }

        /// <summary>
        /// Returns the final four characters. For example, an account number of length 16 returns
        /// characters 12 to 15. Blank input or a length of three or less gives an empty string, and
        /// a length of exactly four returns the whole value.
        /// </summary>
        private string ParseLastFour(string accountNumber)
        {
            return string.IsNullOrWhiteSpace(accountNumber) || accountNumber.Length <= 3 ? string.Empty : accountNumber.Substring(accountNumber.Length - 4);
        }

        /// <summary>
        /// Parses with the current culture. Any failure, including a null input, is logged and
        /// returns default(DateTime), which is DateTime.MinValue, instead of throwing.
        /// </summary>
        private DateTime ParseTransactionDate(string triposDateTime)
        {
            try
            {
                return DateTime.Parse(triposDateTime);
            }
            catch (Exception e)
            {
                Log.Error ($"Unable to parse date and time [{triposDateTime}], failed with exception: [{e}]");
                return new DateTime();
            }            
        }

        /// <summary>
        /// Matches the lowercased response type name; null or any unlisted name gives Unknown, and
        /// return and refund both map to Refund.
        /// </summary>
        private CreditCardTransactionType ParseTransactionType(string receiptType)
        {
            switch(receiptType?.ToLower())
            {
                case "saleresponse":
                    return CreditCardTransactionType.Payment;
                case "paymentaccountsaleresponse":
                    return CreditCardTransactionType.SavedCardPayment;
                case "returnresponse":
                case "refundresponse":
                    return CreditCardTransactionType.Refund;
                case "reversalresponse":
                case "voidresponse":
                    return CreditCardTransactionType.Void;
                default:
                    return CreditCardTransactionType.Unknown;
            }
        }

        /// <summary>
        /// A Success status is approved on its own, while an Approved status also needs IsApproved.
        /// An Approved status with IsApproved false falls through to "Error", as does every status
        /// except Failed.
        /// </summary>
        private string GetResponseMessage(BaseTransactionResponse transactionResponse, TransactionReceiptResponse transactionReceiptResponse)
        {
            if (transactionResponse.StatusCode == StatusCode.Success || (transactionResponse.StatusCode == StatusCode.Approved && transactionResponse.IsApproved)) return GetApprovedMessage(transactionResponse);

            if (transactionResponse.StatusCode == StatusCode.Failed) return GetDeclinedMessage(transactionResponse, transactionReceiptResponse);

            return "Error";
        }

        /// <summary>
        /// When the processor code is TrasactionCanceled, the approval is reported as a partial
        /// amount; otherwise the text is "Approved".
        /// </summary>
        private static string GetApprovedMessage(BaseTransactionResponse saleResponse)
        {
            if (saleResponse.ProcessorResponse != null && saleResponse.ProcessorResponse.ExpressResponseCode == ExpressResponseCode.TrasactionCanceled)
            {
                return "Approved for partial amount";
            }
            return "Approved";
        }

        /// <summary>
        /// With a processor response present, this also overwrites ErrorMessageDetails using the
        /// status-code mapping, so even a declined response that produced a receipt carries error
        /// details. Without a processor response, only "Declined" is returned and the details are
        /// left untouched.
        /// </summary>
        private string GetDeclinedMessage(BaseTransactionResponse saleResponse, TransactionReceiptResponse transactionReceiptResponse )
        {
            if(saleResponse.ProcessorResponse != null)
            {
                transactionReceiptResponse.ErrorMessageDetails = GetErrorDetailsFromTransactionResponse(saleResponse);

                switch (saleResponse.ProcessorResponse.ExpressResponseCode)
                {
                    case ExpressResponseCode.DuplicateTransactionId:
                    case ExpressResponseCode.DuplicateTransaction:
                        return "Declined - Duplicate Transaction";
                    case ExpressResponseCode.ExpiredCard:
                        return "Declined - Expired card";
                    case ExpressResponseCode.InvalidData:
                        return GetInvalidDataMessage(saleResponse.ProcessorResponse.ExpressResponseMessage);
                    case ExpressResponseCode.InvalidMerchantId:
                        return "Declined - Invalid merchant";
                    case ExpressResponseCode.CardNotAccepted:
                    case ExpressResponseCode.CardFlaggedForFraud:
                        return "Declined - Please Call Issuer";
                    case ExpressResponseCode.CardProblem:
                    case ExpressResponseCode.InvalidTransaction:
                        return "Declined - Invalid card";
                    case ExpressResponseCode.General:
                    case ExpressResponseCode.SystemProcessingError:
                    case ExpressResponseCode.SystemStateError:
                        return "Declined - Error";                    
                    default:
                        return "Declined";
                }
            }
            return "Declined";
        }
              
        /// <summary>
        /// A blank processor message gives plain "Declined"; otherwise the message is appended, for
        /// example "Declined - " followed by the message text.
        /// </summary>
        private static string GetInvalidDataMessage(string expressResponseMessage)
        {
            if (string.IsNullOrWhiteSpace(expressResponseMessage))
            {
                return "Declined";
            }
            return "Declined - " + expressResponseMessage;
        }

        /// <summary>
        /// Same pipeline as the other conversions; like authorization, it takes PatientData
        /// directly, so an included signature can be stored.
        /// </summary>
        public TransactionReceiptResponse ConvertVoidResponse(VoidResponse voidResponse, IDataId dataId, PatientData patientData)
        {
            laneId = localWorldpaySettingsDao.Load(dataId).LaneId;

            var transactionReceiptResponse = GetTransactionReceiptResponse(voidResponse);

            if (ResponseIsSuccessFull(transactionReceiptResponse))
            {
                CreateVoidCreditCardReceipt(voidResponse, transactionReceiptResponse, dataId, patientData);
            }
            else
            {
                CreateErrorMessage(voidResponse, transactionReceiptResponse);
            }

            CreateResponseMessage(voidResponse, transactionReceiptResponse);

            return transactionReceiptResponse;
        }

        /// <summary>
        /// Void receipts record TotalAmount and OrderId, the same as sales.
        /// </summary>
        private void CreateVoidCreditCardReceipt(VoidResponse voidResponse, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, PatientData patientData)
        {
            var creditCardReceipt = CreateBaseCreditCardReceipt(voidResponse, transactionReceiptResponse, dataId, patientData);
            creditCardReceipt.Amount = voidResponse.TotalAmount;
            creditCardReceipt.OrderId = voidResponse.OrderId;
            transactionReceiptResponse.ApprovedReceipt = creditCardReceipt;
        }

        /// <summary>
        /// Any entity that is not PatientData yields no receipt, even though the transaction was
        /// treated as successful.
        /// </summary>
        private void CreateReturnCreditCardReceipt(ReturnResponse returnResponse, TransactionReceiptResponse transactionReceiptResponse, IDataId dataId, NamedReceiptBase namedReceiptEntity)
        {
            var patientData = namedReceiptEntity as PatientData;
            if (patientData != null)
            {
                var creditCardReceipt = CreateBaseCreditCardReceipt(returnResponse, transactionReceiptResponse, dataId, patientData);
                creditCardReceipt.Amount = returnResponse.TotalAmount;
                creditCardReceipt.OrderId = returnResponse.OrderId;
                transactionReceiptResponse.ApprovedReceipt = creditCardReceipt;
            }
        }
    }
}
