/*
 * Posts an externally approved payment through the base template. On success, the transaction's
 * practice memo and promo code are attached as notes to each payment the manager last modified.
 * Details must be set before Execute, which throws ArgumentNullException when it is null.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using CareCreditAPI;
    using PORep.Finance;
    using System;
    using Pelnero.Finance.Core;
    using Rallato.AccountAPI.Payments.Business;


    public class PostCareCreditPaymentUseCase : BasePostPaymentUseCase, IPostCareCreditPaymentUseCase, IPostPaymentUseCase
    {
        public TransactionDetails Details { get; set; }

        public PostCareCreditPaymentUseCase(IPaymentManager manager) : base(manager) { }

        public void Execute()
        {
            if (Details == null)
            {
                throw new ArgumentNullException(nameof(Details));
            }
            if (PostPayment())
            {
                ApplyCareCreditNotes(Details.PracticeMemo, Details.PromoCode);
                return;
            }
            Console.WriteLine("Transaction was declined or aborted.  Anonther payment type will need to be selected");
        }

        /// <summary>
        /// A failed note insert is logged to the console and skipped. The loop goes on with the
        /// remaining payments, and no result is returned.
        /// </summary>
        public void ApplyCareCreditNotes(string memo, string promo)
        {
            Manager.GetLastModifiedPayments(out var batchPaymentDataList);
            foreach (var batchPayment in batchPaymentDataList)
            {
                if (!PaymentRecord.CareCreditNotes.Insert(batchPayment.PaymentDBId, memo, promo))
                {
                    Console.WriteLine("Error writing CareCreditNotes");
                }
            }
        }

        /// <summary>
        /// Plain manager write, with no receipt or patient passed.
        /// </summary>
        protected override bool WritePayments()
        {
            return Manager.WritePayments();
        }
    }
}
