/*
 * Entry point for posting an online payment. Execute builds a new payment manager for the patient
 * and the receipt amount, then hands it, with all the other inputs, to the online payment use case
 * and returns that use case's response.
 */
using Rallato.AccountAPI.Payments.Business;
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    public class PostOnlinePaymentController : IPostOnlinePaymentController
    {
        private readonly PostOnlinePaymentUseCase postWebSyncPaymentUseCase;
        /// <summary>
        /// Static, settable factory slot; nothing in this class reads it.
        /// </summary>
        public static IFactory<PostOnlinePaymentController> Factory { get; set; }

        public PostOnlinePaymentController(PostOnlinePaymentUseCase postWebSyncPaymentUseCase)
        {
            this.postWebSyncPaymentUseCase = postWebSyncPaymentUseCase;
        }

        public PaymentResponse Execute(CreditCardReceipt creditCardReceipt, PatientData patientData, string provider, SourceFieldType paymentSource, string submissionId, string referenceId, string note)
        {
            var paymentManager = PaymentManager.ConstructInstanceForNewPayment(patientData.PatientId, creditCardReceipt.Amount, 0);
            return postWebSyncPaymentUseCase.Execute(creditCardReceipt, patientData, provider, paymentManager, paymentSource, submissionId, referenceId, note);
        }
    }
}
