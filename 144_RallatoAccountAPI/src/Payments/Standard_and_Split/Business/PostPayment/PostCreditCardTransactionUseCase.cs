/*
 * Posts an already processed credit card receipt through the base template. Execute stores the
 * receipt and patient in fields, and PostPayment then calls WritePayments, which passes both to
 * the manager. The outcome is logged and returned as a bool, and any exception is logged and
 * turned into false.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using System;
    using Brivino.Pos.Core.Ledger;
    using Brivino.Pos.Entities;
    using Rallato.AccountAPI.Payments.Business;
    using Brivino.Logging;
    using PORep.Finance;


    /// <summary>
    ///     Posts a credit card transaction via Pelnero ORM.
    /// </summary>
    public class PostCreditCardTransactionUseCase : BasePostPaymentUseCase, IPostCreditCardTransactionUseCase
    {
        public PostCreditCardTransactionUseCase(IPaymentManager manager) : base(manager) { }

        /// <summary>
        /// These fields are set by Execute before PostPayment runs, and WritePayments reads them,
        /// so they must be assigned first. They keep the values from the last call.
        /// </summary>
        private CreditCardReceipt creditCardReceipt;
        private PatientData patient;

        protected override bool WritePayments()
        {
            return Manager.WritePayments(this.creditCardReceipt, this.patient);
        }
        private readonly ILog log = Logging.MakeLogger(typeof(PostCreditCardTransactionUseCase));

        public bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient)
        {
            try
            {
                this.log.Info($"About to post payment to Pelnero for {creditCardReceipt.Amount}");
                this.creditCardReceipt = creditCardReceipt;
                this.patient = patient;
                if (this.PostPayment())
                {
                    this.log.Info($"Successfully posted {creditCardReceipt.Amount} payment to Pelnero.");
                    return true;
                }
                // Reached only when WritePayments returned false, because PostPayment otherwise
                // returns true.
                this.log.Error($"Error: Posting {creditCardReceipt.Amount} to Pelnero failed with error code {Manager.LastError}.");
            }
            catch (Exception e)
            {
                this.log.Error($"Error: Posting {creditCardReceipt.Amount} to Pelnero failed.", e);
            }

            return false;
        }
    }
}
