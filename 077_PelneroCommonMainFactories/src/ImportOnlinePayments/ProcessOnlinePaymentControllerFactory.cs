/*
 * Builds the online payment processing controller by hand with nested constructors, without a
 * Ninject kernel. The payment is processed by a use case that reads online payments and data
 * services. It is posted through a chain that covers statements, account submission, payments,
 * agreement payments, refund receipts and adjustments.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Services.Url;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.PostPayment;
using Rallato.PaymentImport.ProcessPayment;

namespace Pelnero.Common.Main.Factories.ImportOnlinePayments
{
    public class ProcessOnlinePaymentControllerFactory : Brivino.Core.IFactory<ProcessOnlinePaymentController>
    {
        public ProcessOnlinePaymentController Make()
        {
            // One settings DAO instance is passed to three consumers: the posting use case, the
            // import-posting use case and the processing use case.
            var generalSettingsDao = new GeneralSettingsDao();
            // The same patient DAO object is shared by the import-posting use case and the
            // processing use case.
            var patientDao = new PatientDao();
            // Construction runs innermost first, so the refund receipt service is built before the
            // online posting controller that wraps it.
            return new ProcessOnlinePaymentController(
                new ProcessOnlinePaymentUseCase(
                    new OnlinePaymentDao(),
                    new PostImportedPaymentsUseCase(
                        patientDao,
                        new PostOnlinePaymentController(new PostOnlinePaymentUseCase(
                            generalSettingsDao,
                            new PaymentAgreementForPatient(),
                            new SaveRefundCreditCardReceiptService(
                                new CreditCardReceiptDao(),
                                new AdjustmentDao(),
                                new PaymentAgreementPaymentDao()))),
                        new StatementStatusDao(),
                        new AccountSubmissionDao(),
                        new PaymentDao(),
                        generalSettingsDao),
                    generalSettingsDao,
                    new DataServicesDao(),
                    patientDao));
        }
    }
}
