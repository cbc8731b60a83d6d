/*
 * Posts payments to a payment agreement. Each public method builds a fresh payment manager for the
 * id and amount, forces ApplyToPaymentAgreement on, and sets the payment type from the global
 * settings' PaymentAgreementPaymentType. IsValidPaymentAmount only reports the manager's
 * ArePaymentsValid without writing, while Execute writes the receipt.
 */
using Pelnero.Common.Entities;
using Pelnero.Finance.Core;
using Rallato.Common;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using Payments.Business;

    public class PostPaymentAgreementTransactionUseCase : IPostPaymentAgreementTransactionUseCase, IPostCreditCardTransactionUseCase
    {
        private GlobalSettingsService globalSettingsService;

        public PostPaymentAgreementTransactionUseCase(GlobalSettingsService globalSettingsService)
        {
            this.globalSettingsService = globalSettingsService;
        }

        public bool IsValidPaymentAmount(int patientId, decimal amount)
        {
            var paymentManager = CreatePaymentMangerWithDefaults(patientId, amount);
            return paymentManager.ArePaymentsValid;
        }

        public bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient)
        {
            // The manager is built for the guarantor id. Unlike the BasePostPaymentUseCase
            // subclasses, no dialogs or agreement clearing follow the write.
            var paymentManager = CreatePaymentMangerWithDefaults(patient.GuarantorId, creditCardReceipt.Amount);
            return paymentManager.WritePayments(creditCardReceipt, patient);
        }

        private IPaymentManager CreatePaymentMangerWithDefaults(int patientId, decimal amount)
        {
            var paymentManager = PaymentManager.ConstructInstanceForNewPayment(patientId, amount, 0);
            paymentManager.ApplyToPaymentAgreement = true;
            // Global settings are looked up by patient id on each call.
            var globalSettings = globalSettingsService.GetGlobalSettings(new DorroRixDataId(false){PatientId = patientId});
            paymentManager.PaymentType = globalSettings.PaymentAgreementPaymentType;
            return paymentManager;
        }
    }
}
