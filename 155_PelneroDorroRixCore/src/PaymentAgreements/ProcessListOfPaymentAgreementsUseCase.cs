/*
 * Charges saved cards for payment agreements one after another on the calling thread, and reports
 * each outcome through IUpdateStatus keyed by AgreementId. An agreement whose token is null or
 * empty is reported as declined without any charge. Otherwise a token request is built and handed
 * to the post payment use case. Each receipt response is mapped to a ProcessStatus and a message.
 * Error results combine the error details' Message and ActionStep, while other results use
 * ResponseMessage.
 */
using Pelnero.Common.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using System;
using System.Collections.Generic;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ProcessListOfPaymentAgreementsUseCase {

        private readonly ILog log = Logging.MakeLogger(typeof(ProcessListOfPaymentAgreementsUseCase));
        private readonly IPostPaymentForPaymentAgreementUseCase postPaymentForPaymentAgreementUseCase;

        public ProcessListOfPaymentAgreementsUseCase(IPostPaymentForPaymentAgreementUseCase postPaymentForPaymentAgreementUseCase) {
            this.postPaymentForPaymentAgreementUseCase = postPaymentForPaymentAgreementUseCase;
        }

        public void Execute(List<PaymentAgreementToProcess> paymentAgreementsToProcess, IUpdateStatus updateStatus) {
            // Each agreement has its own try, so a failure is reported as Error for that agreement
            // and the remaining agreements are still processed.
            foreach (var paymentAgreement in paymentAgreementsToProcess) {
                try {
                    var result = ProcessPaymentAgreementPayment(paymentAgreement);
                    // Update runs once per agreement, in list order, after that agreement's charge
                    // completes.
                    updateStatus.Update(paymentAgreement.AgreementId, GetStatus(result), GetMessage(result));
                } catch (Exception ex) {
                    // This also catches an exception thrown by the Update call in the try. In that
                    // case Update is called a second time, with Error.
                    updateStatus.Update(paymentAgreement.AgreementId, ProcessStatus.Error, ex.Message);
                    log.Error(string.Format("Exception processing payment agreements [{0}]", ex));
                }
            }
        }

        /// <summary>
        /// Single-agreement form that reports exactly as one pass of the list loop does.
        /// </summary>
        public void Execute(PaymentAgreementToProcess paymentAgreementsToProcess, IUpdateStatus updateStatus) {
            try {
                var result = ProcessPaymentAgreementPayment(paymentAgreementsToProcess);
                updateStatus.Update(paymentAgreementsToProcess.AgreementId, GetStatus(result), GetMessage(result));
            } catch (Exception ex) {
                // As in the list overload, a failure is reported as Error for this agreement.
                updateStatus.Update(paymentAgreementsToProcess.AgreementId, ProcessStatus.Error, ex.Message);
                log.Error(string.Format("Exception processing payment agreements [{0}]", ex));
            }
        }

        private TransactionReceiptResponse ProcessPaymentAgreementPayment(PaymentAgreementToProcess paymentAgreement) {
            // A removed card yields NotApproved without calling the post payment use case, so it
            // is reported as Unsuccessful with the decline text.
            if (TokenHasBeenRemoved(paymentAgreement.Token)) {
                return CreateTokenNoLongerSavedMessage();
            }
            var request = BuildTokenRequest(paymentAgreement);
            var result = postPaymentForPaymentAgreementUseCase.Execute(request);
            LogResult(result);
            return result;
        }

        private bool TokenHasBeenRemoved(string paymentAgreementToken) {
            // Null and empty both count as removed; a token of only whitespace does not.
            return string.IsNullOrEmpty(paymentAgreementToken);
        }

        private TransactionReceiptResponse CreateTokenNoLongerSavedMessage() {
            return new TransactionReceiptResponse {
                ResultType = TransactionResultType.NotApproved,
                ResponseMessage = "Declined. Credit card has been removed and is no longer saved for this account."
            };
        }

        /// <summary>
        /// Approved maps to Success, NotApproved (declined) to Unsuccessful, and every other result to Error.
        /// </summary>
        private ProcessStatus GetStatus(TransactionReceiptResponse result) {
            if (result.ResultType == TransactionResultType.Approved)
                return ProcessStatus.Success;
            if (result.ResultType == TransactionResultType.NotApproved)
                return ProcessStatus.Unsuccessful;
            return ProcessStatus.Error;
        }

        private string GetMessage(TransactionReceiptResponse result) {
            if (result.ResultType == TransactionResultType.Error) {
                // Message and ActionStep are joined by one space. For example, the invalid-amount
                // result reads "Unable to process Payment Agreement with default payment settings.
                // Please process the Payment Agreement through the Enter Payment window."
                return result.ErrorMessageDetails.Message + " " + result.ErrorMessageDetails.ActionStep;
            }
            return result.ResponseMessage;
        }

        private static ProcessTokenRequest BuildTokenRequest(PaymentAgreementToProcess paymentAgreement) {
            // Guarid fills PatientId, GuarantorId and DataId.PatientId alike, and Name_LFM fills
            // both name fields. The charge and the ledger posting are therefore both tied to the
            // guarantor.
            var request = new ProcessTokenRequest {
                Amount = FormatAmount(paymentAgreement.AmountToCharge),
                Token = paymentAgreement.Token,
                PatientData = new PatientData {
                    PatientId = paymentAgreement.Guarid,
                    GuarantorId = paymentAgreement.Guarid,
                    GuarantorName = paymentAgreement.Name_LFM,
                    PatientName = paymentAgreement.Name_LFM
                },
                DataId = new Rallato.Common.DorroRixDataId { PatientId = paymentAgreement.Guarid },
                LastFour = paymentAgreement.LastFour
            };
            return request;
        }

        private static string FormatAmount(decimal amount) {
            // Formats with two decimals in the current culture: 25.5m becomes "25.50" and 100m
            // becomes "100.00". The string is parsed back to a decimal before validation.
            return amount.ToString("F2");
        }
        private void LogResult(TransactionReceiptResponse result) {
            // NotApproved results are logged with the success text as well; only Error results
            // take the second branch.
            if (result.ResultType != TransactionResultType.Error) {
                log.Debug(string.Format("Process Payment Agreement: Successfully posted a Payment Agreement. [{0}]", result));
            } else {
                log.Debug(string.Format("Process Payment Agreement: Error posting a Payment Agreement [{0}]", result));
            }
        }
    }
}
