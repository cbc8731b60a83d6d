/*
 * Runs a card refund on top of the shared transaction base class. It gathers the patient data for
 * the receipt and turns payments with a positive refund amount into adjustments. It then passes
 * the bundle to BaseExecute, and the base class drives the overrides here: send the refund, save
 * the receipt and adjustments, show the result, and describe a posting failure. A second entry
 * point checks a chosen amount and asks about partial refunds before using the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.ProcessTransaction;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Refund {
    public class RefundUseCase : ProcessTransactionUseCase<RefundTransactionRequest> {
        private readonly ISaveRefundCreditCardReceiptService saveRefundCreditCardReceiptService;
        private readonly IRefundService refundService;
        private readonly CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase;
        private readonly IPatientDao patientDao;
        private readonly ITransactionPresenter transactionPresenter;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof (RefundUseCase));

        public RefundUseCase(CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase, ISaveRefundCreditCardReceiptService saveRefundCreditCardReceiptService,
                                ITransactionPresenter transactionPresenter, IMessagePresenter messagePresenter, IRefundService refundService, IPatientDao patientDao,
                                ILocalDorroRixSettingsService localDorroRixSettingsService, ISignatureService signatureService, ISignatureDao signatureDao)
            : base(localDorroRixSettingsService, signatureService, signatureDao, messagePresenter) {
            this.creditCardTransactionReceiptUseCase = creditCardTransactionReceiptUseCase;
            this.saveRefundCreditCardReceiptService = saveRefundCreditCardReceiptService;
            this.refundService = refundService;
            this.patientDao = patientDao;
            this.transactionPresenter = transactionPresenter;
        }

        /// <summary>
        /// Any exception while loading patient data, building adjustments or running BaseExecute is
        /// logged. It is turned into an Error response, and whatever HandleErrorTransaction returns
        /// is returned.
        /// </summary>
        public TransactionResultType Execute(CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId) {
            try {
                var patientData = GetPatientDataForReceipt(creditCardReceipt.DataId);
                // Payments and adjustments ride along in the request for the posting step. They
                // are not sent to the refund service.
                var transactionRequest = new RefundTransactionRequest {Receipt = creditCardReceipt, Payments = payments,
                                                                       Adjustments = BuildAdjustments(payments, adjustmentTypeId), PatientData = patientData};
                return BaseExecute(transactionRequest, patientData);
            }
            catch (Exception e) {
                log.Error(string.Format("Refund has failed with exception: [{0}]", e));
                var response = new TransactionReceiptResponse {
                    ResultType = TransactionResultType.Error,
                    ErrorMessageDetails = new MessageDetails {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "An error occurred refunding payment",
                        ActionStep = string.Empty
                    }
                };
                return HandleErrorTransaction(response);
            }
        }

        public TransactionResultType Execute(decimal amount, CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId) {
            // The amount must lie in (0, receipt amount]. For a receipt of 100, both 0 and 120
            // show the invalid amount message and return Error without a prompt.
            if (amount <= 0.0M || amount > creditCardReceipt.Amount) {
                DisplayIncorrectAmountMessage();
                return TransactionResultType.Error;
            }
            // An amount equal to the receipt amount, such as 100 of 100, is a full refund and
            // skips the prompt; 40 of 100 asks first.
            if (amount != creditCardReceipt.Amount)
            {
                if (DisplayPartialRefundMessage() == BrivinoDialogResult.Yes)
                {
                    // Overwrites Amount on the caller's receipt object, so the refund request
                    // carries 40 and the caller's receipt now reads 40 as well.
                    creditCardReceipt.Amount = amount;
                }
                else
                {
                    // Declining the partial refund returns Error, the same result as a bad amount.
                    return TransactionResultType.Error;
                }
            }
            return Execute(creditCardReceipt, payments, adjustmentTypeId);
        }

        /// <summary>
        /// Only payments whose RefundAmount is above zero yield an adjustment, each tagged with the
        /// given type id. If none qualify, the list is empty.
        /// </summary>
        private static List<Adjustment> BuildAdjustments(List<Payment> payments, int adjustmentTypeId) {
            var adjustments = new List<Adjustment>();
            foreach (var p in payments.Where(p => p.RefundAmount > 0.0M)) {
                var adjustment = BuildAdjustmentForPayment(p);
                adjustment.AdjustmentTypeId = (short) adjustmentTypeId;
                adjustments.Add(adjustment);
            }

            return adjustments;
        }

        private static Adjustment BuildAdjustmentForPayment(Payment payment) {
            const bool isDorroRix = true;
            // Copies the payment's patient, guarantor and provider ids, and stores the refund
            // amount as a positive value with IsDorroRix always true.
            return new Adjustment {
                PatientId = payment.PatientId,
                GuarantorId = payment.GuarantorId,
                ProviderId = payment.ProviderId,
                Amount = Math.Abs(payment.RefundAmount),
                IsDorroRix = isDorroRix
            };
        }

        private PatientData GetPatientDataForReceipt(IDataId dataId) {
            return patientDao.GetPatientDataFromCreditCardReceiptId(dataId);
        }

        /// <summary>
        /// Only the receipt and the patient data go to the refund service.
        /// </summary>
        protected override TransactionReceiptResponse ExecuteTransaction(RefundTransactionRequest transactionRequest) {
            var request = new RefundRequest {CreditCardReceipt = transactionRequest.Receipt, PatientData = transactionRequest.PatientData };
            return refundService.Execute(request);
        }

        /// <summary>
        /// Saves the refunded receipt, payments, adjustments and the approved receipt from the
        /// response under the patient's guarantor, then refreshes the transaction presenter.
        /// </summary>
        protected override void PostDataToPelnero(RefundTransactionRequest transactionRequest, TransactionReceiptResponse transactionReceiptResponse, PatientData patientData) {
            saveRefundCreditCardReceiptService.Execute(transactionRequest.Receipt,
                                                        transactionRequest.Payments,
                                                        transactionRequest.Adjustments,
                                                        transactionReceiptResponse.ApprovedReceipt,
                                                        patientData.GuarantorId);
            transactionPresenter.Refresh();
        }

        /// <summary>
        /// Results are shown only when the named entity is PatientData; any other entity type shows
        /// nothing.
        /// </summary>
        protected override void DisplayTransactionResult(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity) {
            var patientData = namedReceiptEntity as PatientData;
            if (patientData != null) {
                creditCardTransactionReceiptUseCase.DisplayTransactionResults(response, patientData);
            }
        }

        /// <summary>
        /// The exception is not used; the message always tells the user the bank processed the
        /// refund but posting the adjustments failed, and suggests a manual ledger post.
        /// </summary>
        protected override MessageDetails GetExceptionMessage(Exception e) {
            return new MessageDetails {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
                    "The refund transaction was successfully processed with the merchant bank, but an error occurred posting the corresponding adjustment(s).",
                ActionStep =
                    "It is recommended that you print the refund receipt from the Approved window and then manually post an adjustment(s) to the Ledger to offset the refunded transaction."
            };
        }

        private void DisplayIncorrectAmountMessage()
        {
            messagePresenter.DisplayErrorMessage(new MessageDetails { Title = BrivinoProductFactory.ApplicationName, Message = "The Refund Amount is not valid" });
        }

        /// <summary>
        /// Returns the user's answer; only Yes lets the partial refund go ahead.
        /// </summary>
        private BrivinoDialogResult DisplayPartialRefundMessage()
        {
            return messagePresenter.WarnUserWithQuestion(new MessageDetails { Title = BrivinoProductFactory.ApplicationName, Message = "Do you want to perform a Partial Refund?", ActionStep = "Click Yes to continue."});
        }
    }
}
