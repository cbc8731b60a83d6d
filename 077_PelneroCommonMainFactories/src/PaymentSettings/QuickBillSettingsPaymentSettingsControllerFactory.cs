/*
 * Builds a QuickBillSettingsController for a pair of caller-supplied user controls. Configure
 * fills the Ninject kernel with DAO, settings, TriPos, permission and message bindings. Make calls
 * PrepareFactory, resolves five services from the kernel, and passes them with the two controls to
 * a hand-built QuickBillSettingsUseCase. The controller receives that use case plus the same
 * permissions instance. Every binding Make resolves is declared in Configure.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
   public class QuickBillSettingsPaymentSettingsControllerFactory : NinjectFactory<QuickBillSettingsController>, IQuickBillSettingsControllerFactory
   {
      protected override void Configure()
      {
         // Configure holds only Bind, Load and Rebind calls, so it can be read top to bottom as
         // the dependency graph the kernel can construct.
         Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
         Kernel.Bind<IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
         Kernel.Bind<IQuickBillStatementColorsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillStatementColorsDao>();
         Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
         Kernel.Load(new OptionsDaoBindings());
         // WorldpaySettingsLocator is registered under two interfaces. With Ninject's default
         // transient scope, each request for either interface yields a separate instance.
         Kernel.Bind<IPowerpayLeSettingsLocator>().To<WorldpaySettingsLocator>();
         Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
         Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
         Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
         Kernel.Bind<IGlobalSettingsService>().To<GlobalSettingsService>();
         Kernel.Bind<IGlobalSettingsDao>().To<GlobalSettingsDao>();
         Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
         Kernel.Bind<IPowerPayLeSettingsDao>().To<PowerPayLeSettingsDao>();
         Kernel.Bind<IValidateTriPosService>().To<ValidateTriPosService>();
         Kernel.Bind<ITriPosService>().To<TriPosService>();
         // Two unrelated interfaces share the name IQuickBillSettingsService, so both this line
         // and the Rallato binding below use fully qualified names to keep them apart.
         Kernel.Bind<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillSettingsService>();
         Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
         Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();
         // Rebind removes any binding for IOptionsRecordWrapper that already exists in the kernel,
         // including one from a module loaded above, so the later Get does not meet two
         // candidates.
         Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
      }

      public QuickBillSettingsController Make(IQuickBillSettingsUserControl control, Rallato.WorldpaySettings.IWorldpaySettingsUserControl worldpaySettingsUserControl)
      {
         // PrepareFactory runs before any Kernel.Get call in this method.
         PrepareFactory();
         var quickBillStatementColorsDao = Kernel.Get<IQuickBillStatementColorsDao>();
         var quickBillSettingsService = Kernel.Get<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>();
         var permissionsUseCase = Kernel.Get<IPermissionsUseCase>();
         var messagePresenter = Kernel.Get<IMessagePresenter>();
         // Despite its name, this variable holds the Rallato IQuickBillSettingsService, not a DAO.
         var quickBillSettingsDao = Kernel.Get<Rallato.Common.QuickBill.IQuickBillSettingsService>();
         // The use case is built with new because the two user controls come from the caller
         // rather than the kernel. The command factory is likewise created directly, not resolved.
         var useCase = new QuickBillSettingsUseCase(control, worldpaySettingsUserControl, quickBillStatementColorsDao, quickBillSettingsService, permissionsUseCase, quickBillSettingsDao, messagePresenter, new Rallato.Common.Mvvm.CommandFactoryWpf());
         // The same permissionsUseCase instance is given to both the use case and the controller,
         // so they share one permissions object.
         return new QuickBillSettingsController(useCase, permissionsUseCase);
      }
   }
}
