/*
 * Voids a card transaction by building a VoidRequest from the receipt, its payments, the patient
 * data and one adjustment per payment, then passing it to the inherited BaseExecute. The overrides
 * below supply the void-specific steps. ExecuteTransaction sends the request to the void service.
 * PostDataToPelnero saves the void receipt, payments and adjustments, then refreshes the
 * transaction presenter. DisplayTransactionResult shows results only when the named entity is
 * PatientData. An exception that escapes to Execute is logged and turned into an Error response
 * for the base error handler.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.ProcessTransaction;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using System;
using System.Collections.Generic;
using static System.Math;

namespace Brivino.Pos.Core.Void
{
    public class VoidUseCase : ProcessTransactionUseCase<VoidRequest>
    {
        private readonly IPatientDao patientDao;
        private readonly ISaveVoidCreditCardReceiptService saveVoidCreditCardReceiptService;
        private readonly CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(VoidUseCase));
        private readonly IVoidService voidTransactionService;
        private readonly ITransactionPresenter transactionPresenter;

        public VoidUseCase(CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase, ISaveVoidCreditCardReceiptService saveVoidCreditCardReceiptService, IVoidService voidTransactionService, ITransactionPresenter transactionPresenter,
            IPatientDao patientDao, IMessagePresenter messagePresenter, ILocalDorroRixSettingsService localDorroRixSettingsService, ISignatureService signatureService, ISignatureDao signatureDao)
            : base(localDorroRixSettingsService, signatureService, signatureDao, messagePresenter)
        {
            this.creditCardTransactionReceiptUseCase = creditCardTransactionReceiptUseCase;
            this.saveVoidCreditCardReceiptService = saveVoidCreditCardReceiptService;
            this.transactionPresenter = transactionPresenter;
            this.voidTransactionService = voidTransactionService;
            this.patientDao = patientDao;
        }

        public TransactionResultType Execute(CreditCardReceipt receipt, List<Payment> payments, int adjustmentTypeId)
        {
            try
            {
                // Patient data is looked up from the receipt's data ID and is used both in the
                // request and as the second argument to BaseExecute.
                var patientData = GetPatientDataForReceipt(receipt.DataId);
                // The adjustments are built once here, so the same list travels in the request to
                // both the void service and the later save.
                var request = new VoidRequest { Receipt = receipt, Payments = payments, Adjustments = BuildAdjustments(payments, adjustmentTypeId), PatientData = patientData };

                return BaseExecute(request, patientData);
            }
            catch (Exception e)
            {
                // The exception's ToString, including its stack trace, goes into the log.
                log.Error($"Refund has failed with exception: [{e}]");
                var errorReceiptResponse = new TransactionReceiptResponse
                {
                    ResultType = TransactionResultType.Error,
                    ErrorMessageDetails = new MessageDetails
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "An error occurred voiding payment",
                        ActionStep = string.Empty
                    }
                };

                // Returns whatever result type the base error handler gives for this Error
                // response; VoidController treats anything but Approved as Cancelled.
                return HandleErrorTransaction(errorReceiptResponse);
            }
        }

        /// <summary>
        /// For example, payments of -25.00 and 10.00 with adjustmentTypeId 7 give two adjustments
        /// of 25.00 and 10.00, each with type 7 and IsDorroRix set. An empty list gives no
        /// adjustments, and a null list throws, which Execute's catch turns into an error result.
        /// </summary>
        private static List<Adjustment> BuildAdjustments(List<Payment> payments, int adjustmentTypeId)
        {
            var adjustments = new List<Adjustment>();
            foreach (var payment in payments)
            {
                var adjustment = BuildAdjustmentForPayment(payment);
                // The cast to short wraps IDs above 32767, so 40000 becomes -25536.
                adjustment.AdjustmentTypeId = (short)adjustmentTypeId;
                adjustments.Add(adjustment);
            }
            return adjustments;
        }

        private static Adjustment BuildAdjustmentForPayment(Payment payment)
        {
            // Abs makes the amount positive whatever the payment's sign. The patient, guarantor
            // and provider IDs are copied from the payment.
            return new Adjustment { PatientId = payment.PatientId, GuarantorId = payment.GuarantorId, ProviderId = payment.ProviderId, Amount = Abs(payment.Amount), IsDorroRix = true };
        }

        private PatientData GetPatientDataForReceipt(IDataId dataId)
        {
            return patientDao.GetPatientDataFromCreditCardReceiptId(dataId);
        }

        protected override TransactionReceiptResponse ExecuteTransaction(VoidRequest transactionRequest)
        {
            return voidTransactionService.Execute(transactionRequest);
        }

        protected override void PostDataToPelnero(VoidRequest transactionRequest, TransactionReceiptResponse transactionReceiptResponse, PatientData patientData)
        {
            // Uses the guarantor ID from the patient data rather than from the payments, and the
            // approved receipt from the void response.
            saveVoidCreditCardReceiptService.Execute(transactionRequest.Receipt, transactionRequest.Payments, transactionRequest.Adjustments, transactionReceiptResponse.ApprovedReceipt, patientData.GuarantorId);

            // Refresh runs only after the save returns, so if the save throws it is skipped.
            transactionPresenter.Refresh();
        }

        protected override void DisplayTransactionResult(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            // Other NamedReceiptBase types get no result display here.
            if (namedReceiptEntity is PatientData)
            {
                creditCardTransactionReceiptUseCase.DisplayTransactionResults(response, (PatientData)namedReceiptEntity);
            }
        }

        /// <summary>
        /// The exception argument is not used, so every exception gets the same message, which
        /// tells the user to print the void receipt and post the offsetting adjustments by hand.
        /// </summary>
        protected override MessageDetails GetExceptionMessage(Exception e)
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "The void transaction was successfully processed with the merchant bank, but an error occurred posting the corresponding adjustment(s).",
                ActionStep = "It is recommended that you print the void receipt from the Approved window and then manually post an adjustment(s) to the Ledger to offset the voided transaction."
            };
        }
    }
}
