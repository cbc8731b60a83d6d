/*
 * Supplies Ninject bindings for a SetTextStatementsEnabledController: the QuickBill service,
 * QuickBill account settings and RSA encryption.
 */
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Submission;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
     public class SetTextStatementsEnabledControllerFactory : NinjectFactory<SetTextStatementsEnabledController>, IFactory<SetTextStatementsEnabledController>
    {
        protected override void Configure()
        {
            // Each resolution of IQuickBillService gets a new QuickBillService, because no scope
            // is set.
            Kernel.Bind<IQuickBillService>().To<QuickBillService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
            Kernel.Bind<IEncrypt>().To<EncryptRsa>();

        }
    }
}
