/*
 * Registers in Configure the bindings for the controller that posts imported online payments.
 * These cover the posting use case and controller, and data access for patients, payment
 * agreements, statement status, account submissions, payments, general settings and web sync
 * options, plus the refund receipt service. No Make is declared, so this file only decides which
 * class answers each interface.
 */
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.PostPayment;
using Brivino.Core;
using Brivino.Pos.Core.Refund;
using Ninject;

namespace Pelnero.Common.Main.Factories.ImportOnlinePayments
{
    public class PostImportPaymentControllerFactory : NinjectFactory<PostImportPaymentController>,
        IFactory<PostImportPaymentController> 
    {
        protected override void Configure()
        {
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            Kernel.Bind<IPostImportedPaymentsUseCase>().To<PostImportedPaymentsUseCase>();
            Kernel.Bind<IPatientDataDao>().To<PatientDao>();
            Kernel.Bind<IPostOnlinePaymentController>().To<PostOnlinePaymentController>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            // Interface and class names diverge here and on the IDorroRixmentDao line, so trace by
            // interface when looking for which class handles payment agreements or payments.
            Kernel.Bind<IPaymentAgreementDao>().To<PaymentAgreementForPatient>();
            Kernel.Bind<ISaveRefundCreditCardReceiptService>().To<SaveRefundCreditCardReceiptService>();
            Kernel.Bind<IPaymentAgreementPaymentDao>().To<PaymentAgreementPaymentDao>();
            Kernel.Bind<IStatementStatusDao>().To<StatementStatusDao>();
            Kernel.Bind<IAccountSubmissionDao>().To<AccountSubmissionDao>();
            Kernel.Bind<IDorroRixmentDao>().To<PaymentDao>();
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
        }
    }
}
