/*
 * Posts an online credit card result to the ledger. Execute stores the given payment manager in a
 * field and branches on the receipt amount. A positive amount is written as a payment using
 * settings defaults; if that write fails, it is retried as a single payment attached to the family
 * account. A zero or negative amount becomes an adjustment of its absolute value, saved together
 * with the receipt by the refund receipt service. Both paths return a PaymentResponse with the
 * success flag and new record id, and notes are built from the caller's note, the source
 * description, the payer name and a region-formatted date.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using System;
    using Rallato.AccountAPI.Payments.Business;
    using Common;
    using Common.Finance;
    using Common.eDexEntities;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Core.Refund;
    using Pelnero.Common.Entities;
    using PaymentImport.Entities;
    using Brivino.Logging;
    using PaymentImport.Entities.Daos;
    using PORep.Finance;

    /// <summary>
    /// Use case for posting a Web Sync payment.
    /// </summary>
    public class PostOnlinePaymentUseCase
    {
        public PostOnlinePaymentUseCase(IGeneralSettingsDao generalSettingsDao, IPaymentAgreementDao paymentAgreementDao, ISaveRefundCreditCardReceiptService saveRefundCreditCardReceiptService)
        {
            this.generalSettingsDao = generalSettingsDao;
            this.paymentAgreementDao = paymentAgreementDao;
            this.saveRefundCreditCardReceiptService = saveRefundCreditCardReceiptService;
        }

        /// <summary>
        /// The manager is stored in a field that every helper below reads, so it must be set before
        /// either branch runs.
        /// </summary>
        public PaymentResponse Execute(CreditCardReceipt creditCardReceipt, PatientData patient, string provider, IPaymentManager paymentManager, SourceFieldType paymentSource, string submissionId, string referenceId, string note)
        {
            if (paymentManager == null)
            {
                throw new ArgumentNullException("paymentManager");
            }
            this.paymentManager = paymentManager;

            // Zero counts as an adjustment, not a payment. Example: 25.00 takes the payment path,
            // while 0 or -25.00 becomes an adjustment of 0 or 25.00.
            if (creditCardReceipt.Amount > 0)
            {
                return WriteDefaultSplitPayment(creditCardReceipt, patient, paymentSource, submissionId, referenceId, note);
            }

            return WriteAdjustment(creditCardReceipt, patient, provider, paymentSource, note);
        }

        private PaymentResponse WriteDefaultSplitPayment(CreditCardReceipt creditCardReceipt, PatientData patient, SourceFieldType paymentSource, string submissionId, string referenceId, string note)
        {
            this.log.Info("Writing split payment.");
            // The guarantor id is passed as the patientId parameter, so the agreement lookup uses
            // the guarantor. These defaults stay on the manager for the family-account retry.
            this.ConfigurePaymentManagerWithDefaults(patient.GuarantorId, creditCardReceipt.TransactionDateTime, patient.GuarantorName, paymentSource, note);
            if (this.paymentManager.WriteOnlinePayments(creditCardReceipt, patient, submissionId, referenceId))
            {
                this.log.Info("Successfully wrote split payment.");
                // PaymentId is read after the write succeeds.
                return this.SuccessfulResult(this.paymentManager.PaymentId);
            }
            //for a split payment failure we want to attempt to write the payment to the family acount rather than fail the whole process
            this.log.Warn("Could not split payment. Attempting to write payment without splitting.");
            return this.WritePaymentToFamilyAccountWithoutSplitting(creditCardReceipt, patient, submissionId, referenceId);
        }

        private PaymentResponse WritePaymentToFamilyAccountWithoutSplitting(CreditCardReceipt creditCardReceipt, PatientData patient, string submissionId, string referenceId)
        {
            // Only the allocation type changes for the retry; the note, payment type and agreement
            // flag set earlier remain.
            this.paymentManager.SetPaymentAllocationType(EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount, true);
              
            if (this.paymentManager.WriteOnlinePayments(creditCardReceipt, patient, submissionId, referenceId))
            {
                return this.SuccessfulResult(this.paymentManager.PaymentId);
            }
            return this.FailedResult();
        }

        private PaymentResponse WriteAdjustment(CreditCardReceipt creditCardReceipt, PatientData patient, string provider, SourceFieldType paymentSource, string note)
        {
            // Settings are loaded for each adjustment. The absolute value keeps the amount
            // positive, so a -25.00 receipt yields an adjustment of 25.00.
            GeneralSettings settings = this.generalSettingsDao.LoadSettings();
            Adjustment newAdjustment = new Adjustment
            {
                AdjustmentTypeId = settings.AdjustmentPaymentType,
                Amount = Math.Abs(creditCardReceipt.Amount),
                Date = creditCardReceipt.TransactionDateTime,
                GuarantorId = patient.GuarantorId,
                IsDorroRix = true,
                PatientId = patient.PatientId,
                ProviderId = provider,
                NoteText = GetAdjustmentNoteText(creditCardReceipt.TransactionDateTime, patient.GuarantorName, paymentSource, note)
            };

            try
            {
                // The Id is read only after the save call returns. Any exception from saving is
                // swallowed and reported as a failed response.
                saveRefundCreditCardReceiptService.PostAdjustmentAndReceipt(newAdjustment, creditCardReceipt, patient.PatientId);
                return this.SuccessfulResult(newAdjustment.Id);
            }
            catch (Exception)
            {
                return this.FailedResult();
            }
        }

        /// <summary>
        /// PaymentRecordId stays at its default of 0 on failure.
        /// </summary>
        private PaymentResponse FailedResult()
        {
            this.log.Error("Failed to write payment or adjustment.");
            return new PaymentResponse
            {
                Status = false
            };
        }

        private PaymentResponse SuccessfulResult(int paymentId)
        {
            this.log.Info("Successfully wrote payment or adjustment.");
            return new PaymentResponse
            {
                Status = true,
                PaymentRecordId = paymentId
            };
        }

        /// <summary>
        /// Apply-to-agreement is on only when the setting is on and the id has at least one stored
        /// agreement. The payment type comes from settings and the note from GetNoteText.
        /// </summary>
        private void ConfigurePaymentManagerWithDefaults(int patientId, DateTime date, string payerName, SourceFieldType paymentSource, string note)
        {
            GeneralSettings generalSettings = generalSettingsDao.LoadSettings();

            paymentManager.ApplyToPaymentAgreement =
                GetApplyToPaymentAgreement(generalSettings.ApplyToPaymentAgreement, patientId);
            paymentManager.PaymentType = generalSettings.SelectedPaymentDefinitionTypeId;
            paymentManager.NoteText = GetNoteText(date, payerName, paymentSource, note);
        }

        /// <summary>
        /// Layout: an optional caller note plus CRLF, then the source description, " Electronic
        /// Transaction automatically added per notification.", CRLF, "- Online Payment, payer, date
        /// -", CRLF. An empty or null note leaves nothing before the source description.
        /// </summary>
        private string GetNoteText(DateTime date, string payerName, SourceFieldType paymentSource, string note)
        {
            var transactionDate = date.ToString(RegionSpecificStringGetter.GetDateFormat());
            var noteBeforeTransactionString = string.IsNullOrEmpty(note) ? string.Empty : note + "\r\n";
            var sourceDescription = EnumHelpers.GetDescription(paymentSource);
            return string.Concat(noteBeforeTransactionString, sourceDescription, " Electronic Transaction automatically added per notification.\r\n- Online Payment, ", payerName, ", ", transactionDate, " -\r\n");
        }

        /// <summary>
        /// Same layout as GetNoteText, except that the last line reads "Online Adjustment".
        /// </summary>
        private string GetAdjustmentNoteText(DateTime date, string payerName, SourceFieldType paymentSource, string note)
        {
            var transactionDate = date.ToString(RegionSpecificStringGetter.GetDateFormat());
            var noteBeforeTransactionString = string.IsNullOrEmpty(note) ? string.Empty : note + "\r\n";
            var sourceDescription = EnumHelpers.GetDescription(paymentSource);
            return string.Concat(noteBeforeTransactionString, sourceDescription, " Electronic Transaction automatically added per notification.\r\n- Online Adjustment, ", payerName, ", ", transactionDate, " -\r\n");
        }

        private bool GetApplyToPaymentAgreement(bool applyToPaymentAgreement, int patientId)
        {
            // The && operator short-circuits, so the agreement DAO is not queried when the setting
            // is off.
            return applyToPaymentAgreement && this.paymentAgreementDao.Load(patientId).Count > 0;
        }

        private readonly IGeneralSettingsDao generalSettingsDao;
        private readonly IPaymentAgreementDao paymentAgreementDao;
        private readonly ISaveRefundCreditCardReceiptService saveRefundCreditCardReceiptService;
        /// <summary>
        /// Not readonly because it is replaced on every Execute call.
        /// </summary>
        private IPaymentManager paymentManager;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(PostOnlinePaymentUseCase));
    }
}
