/*
 * Registers the bindings a Ninject factory needs to construct a RegisterETransAccountService. This
 * covers the QuickBill service, account settings and user DAOs, RSA encryption, and two binding
 * modules.
 */
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Brivino.Core;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
   public class RegisterETransAccountServiceFactory : NinjectFactory<RegisterETransAccountService>
   {
      protected override void Configure()
      {
         // QuickBillService is bound under two interfaces. With transient scope, consumers asking
         // for each interface get separate instances.
         Kernel.Bind<Pelnero.BillingStatements.Submission.IQuickBillService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
         Kernel.Bind<IRegisterWorldpayCredentialsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
         Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
         Kernel.Bind<IUserInfoDao>().To<Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao>();
         Kernel.Bind<Pelnero.BillingStatements.Entities.Daos.IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
         // Encryption requests resolve to EncryptRsa.
         Kernel.Bind<IEncrypt>().To<Pelnero.BillingStatements.DataAccess.EncryptRsa>();
         Kernel.Load(new OptionsDaoBindings());
         Kernel.Load(new MessagePresenterBindings());
      }
   }
}
