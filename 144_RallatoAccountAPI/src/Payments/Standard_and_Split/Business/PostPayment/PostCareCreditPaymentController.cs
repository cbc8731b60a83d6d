/*
 * Runs a payment through an external site and posts it to the ledger. Execute gets a site object
 * from GetSiteLauncher and calls ProcessTransaction only if that object's security check passes.
 * ProcessTransaction asks the site to validate the payment for the patient and amount. An approved
 * PURCHASE passes the transaction details to the injected use case, which posts the payment; the
 * controller then warns through the message provider if the site's purchase amount differs from
 * the requested amount, and closes the view with OK. Any other outcome only writes a console line
 * and leaves the view open.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using System;
    using Common.Forms;
    using CareCredit;
    using CareCreditAPI;
    using Brivino.Pos.Core.Main;
    using System.Windows.Forms;
    using Standard_and_Split;
    public class PostCareCreditPaymentController
    {
        private readonly IMessageProvider messageProvider;
        private readonly IPostCareCreditPaymentUseCase useCase;
        private readonly IPaymentView view;
        /// <summary>
        /// Captured at construction. The patient id and requested amount are used for validation,
        /// and the landing page is passed to the launcher.
        /// </summary>
        private int patId;
        private double amount;
        private LandingPage landingPage;

        public PostCareCreditPaymentController(IMessageProvider messageProvider, IPostCareCreditPaymentUseCase useCase, IPaymentView view, int patid, LandingPage landingPage, double amt)
        {
            this.messageProvider = messageProvider;
            this.useCase = useCase;
            this.view = view;
            this.patId = patid;
            this.amount = amt;
            this.landingPage = landingPage;
        }

        public void Execute()
        {
            // Launch Care Credit Site
            var careCredit = GetSiteLauncher(landingPage);

            // If the security is successful, proceed to the transaction.
            if (careCredit.SecurityIsValid)
            {
                ProcessTransaction(careCredit);
            }
            else
                Console.WriteLine("Unable to successfully process care credit transaction: Invalid Security");
        }

        public void ProcessTransaction(ILaunchCareCreditSite careCreditService)
        {
            TransactionDetails transactionDetails;

            if (careCreditService.ValidatePaymentWithCareCredit(patId, amount, out transactionDetails))
            {
                // Status and type are compared case-insensitively, so "approved" or "Purchase"
                // also match. Null details fail both comparisons and reach the console message
                // below.
                if (string.Compare(transactionDetails?.TransactionStatus, "Approved", true) == 0)
                {
                    if (string.Compare(transactionDetails?.TransactionType, "PURCHASE", true) == 0)
                    {
                        // Set CC details
                        useCase.Details = transactionDetails;

                        // Execute the use case
                        useCase.Execute();

                        //Validate the amount of the purchase to ensure the amount in care credit matches what is in Pelnero.
                        var difference = 0.00001;
                        // The payment is already posted when this check runs, so a mismatch only
                        // produces a warning. The tolerance is used because both amounts are
                        // double. Example: 100.00 requested and 95.00 on the site differ by 5,
                        // which is above 0.00001, so the message is shown.
                        if (Math.Abs(transactionDetails.PurchaseAmt - amount) > difference)
                        {
                            // Show message to user about difference in amounts
                            var detail = new MessageDetails
                            {
                                Buttons = MessageBoxButtons.OK,
                                Icon = MessageBoxIcon.Exclamation,
                                Title = "Pelnero Dental Systems",
                                Text =
                                    $"An amount of {transactionDetails.PurchaseAmt} was entered in CareCredit, " +
                                    $"which is different from the {amount} amount entered and being posted for the payment in the Pelnero Ledger. " +
                                    "There will be a discrepancy between the Pelnero Ledger and Care Credit unless the payment amount is edited in the Pelnero Ledger."
                            };

                            messageProvider.Show(detail);
                        }

                        // Close application
                        view.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
                        return;
                    }
                }
            }


            Console.WriteLine("Unable to validate Care Credit Payment: Status[" + transactionDetails?.TransactionStatus + "], Type[" + transactionDetails?.TransactionType + "]");

        }

        /// <summary>
        /// Virtual so a subclass can return a different ILaunchCareCreditSite; Execute gets its
        /// site object only through here.
        /// </summary>
        protected virtual ILaunchCareCreditSite GetSiteLauncher(LandingPage page)
        {
            return new LaunchCareCreditSite(page);
        }
    }
}
