/*
 * Charges a saved card for one payment agreement and posts the approved payment to the ledger.
 * Execute first asks the post transaction use case whether the parsed amount is valid for the
 * guarantor. Only then does it process the token. It writes the receipt and patient data to the
 * ledger only for an Approved result. An invalid amount, a failed ledger write after approval and
 * any exception each become an Error result with its own message, so Execute returns instead of
 * throwing. Declined and other non-approved results from the card step are returned as they are.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Finance.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Entities;
using System;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class PostPaymentForPaymentAgreementUseCase : IPostPaymentForPaymentAgreementUseCase {

        private readonly ILog log = Logging.MakeLogger(typeof(PostPaymentForPaymentAgreementUseCase));
        private readonly ProcessSavedCardPurchaseUseCase processSavedCardPurchaseUseCase;
        private readonly IPostPaymentAgreementTransactionUseCase postCreditCardTransactionUseCase;
        private readonly IJsonConvertService jsonConvertService;
        public PostPaymentForPaymentAgreementUseCase(ProcessSavedCardPurchaseUseCase processSavedCardPurchaseUseCase, IPostPaymentAgreementTransactionUseCase postCreditCardTransactionUseCase, IJsonConvertService jsonConvertService) {
            this.processSavedCardPurchaseUseCase = processSavedCardPurchaseUseCase;
            this.postCreditCardTransactionUseCase = postCreditCardTransactionUseCase;
            this.jsonConvertService = jsonConvertService;
        }

        public TransactionReceiptResponse Execute(ProcessTokenRequest request) {
            TransactionReceiptResponse result;
            try {
                // The request is logged before validation, so a rejected request still leaves a
                // log entry.
                jsonConvertService.LogInfo(log, "Posting payment for Payment Agreement", request);
                if (IsValidPaymentAmount(request)) {
                    result = processSavedCardPurchaseUseCase.ProcessToken(request);
                    if (result.ResultType == TransactionResultType.Approved) {
                        // This is reached only after the charge was approved. A false result means
                        // the approved charge was not recorded, which is why a distinct message
                        // tells the user to post it by hand.
                        if (!PostToLedger(request, result)) {
                            log.Error("Writing Payment Agreement to DB failed after successfully processing the tokenized credit card even though the Validation of the payment passed.");
                            result = CreateErrorMessage();
                        }
                    }
                } else {
                    // No card call is made when the amount fails validation.
                    result = CreateInvalidPaymentResult();
                }
                jsonConvertService.LogInfo(log, "Completed posting payment for Payment Agreement", result);
            } catch (Exception ex) {
                log.Error("Unexpected error posting a Payment Agreement", ex);
                result = CreateGenericErrorResult();
            }
            return result;
        }

        /// <summary>
        /// All error results use Error and fill ErrorMessageDetails, which callers read to
        /// build the shown message.
        /// </summary>
        private static TransactionReceiptResponse CreateGenericErrorResult() {
            return new TransactionReceiptResponse {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Error posting Payment Agreement",
                    ActionStep = "See log file for more information."
                }
            };
        }

        /// <summary>
        /// Returned when IsValidPaymentAmount rejects the amount. It sends the user to the Enter
        /// Payment window instead.
        /// </summary>
        private static TransactionReceiptResponse CreateInvalidPaymentResult() {
            return new TransactionReceiptResponse {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to process Payment Agreement with default payment settings.",
                    ActionStep = "Please process the Payment Agreement through the Enter Payment window."
                }
            };
        }

        /// <summary>
        /// Used only when the charge was approved but PostToLedger returned false.
        /// </summary>
        private static TransactionReceiptResponse CreateErrorMessage() {
            return new TransactionReceiptResponse {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "The payment agreement transaction was successfully processed, but an error occurred posting the payment to Pelnero.",
                    ActionStep = "It is recommended that through the Enter Payment window you post a payment to the Ledger to account for the payment transaction."
                }
            };
        }

        private bool PostToLedger(ProcessTokenRequest request, TransactionReceiptResponse result) {
            // Posts the approved receipt from the card result, not the request, together with the
            // request's patient data.
            return postCreditCardTransactionUseCase.Execute(result.ApprovedReceipt, request.PatientData);
        }

        private bool IsValidPaymentAmount(ProcessTokenRequest request) {
            // Validation is keyed on GuarantorId. ProcessListOfPaymentAgreementsUseCase sets that
            // to the same id as PatientId.
            return postCreditCardTransactionUseCase.IsValidPaymentAmount(request.PatientData.GuarantorId, ParseAmount(request.Amount));
        }

        private decimal ParseAmount(string amount) {
            // Parses with the current culture, the same culture FormatAmount uses to build the
            // string. For example, 25.5m becomes "25.50" and parses back to 25.50.
            return decimal.Parse(amount);
        }
    }
}
