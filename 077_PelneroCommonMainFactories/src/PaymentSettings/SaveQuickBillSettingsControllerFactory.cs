/*
 * Configures the Ninject kernel that builds a SaveQuickBillSettingsController. It covers device
 * and serial-lane handling, local and global Worldpay settings, pin pad support, Express and
 * TriPos services, QuickBill registration and account DAOs, encryption, permissions, and several
 * binding modules. The global Worldpay settings DAO and service are bound only when the current
 * POS provider is not Worldpay.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
   public class SaveQuickBillSettingsControllerFactory : NinjectFactory<SaveQuickBillSettingsController>
   {
      protected override void Configure()
      {
         // A feature flipper service is made through its own static factory, at configure time and
         // outside this kernel. Its answer decides whether the two global Worldpay bindings below
         // are added.
         if (!FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
         {
            Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
            Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
         }
         Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
         Kernel.Bind<IDeviceService>().To<DeviceService>();
         Kernel.Bind<IUpdateSerialLaneUseCase>().To<UpdateSerialLaneUseCase>();
         // Rebind clears any binding for IOptionsRecordWrapper already present in the kernel
         // before adding OptionsRecordWrapper.
         Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
         Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
         Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
         Kernel.Bind<Brivino.TriPos.Api.Express.IExpressService>().To<Brivino.TriPos.Api.Express.ExpressService>();
         // QuickBillService serves both IRegisterWorldpayCredentialsService and IQuickBillService.
         // Each is a separate transient binding, so the two dependencies are not one shared
         // object.
         Kernel.Bind<IRegisterWorldpayCredentialsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
         Kernel.Bind<Pelnero.BillingStatements.Submission.IQuickBillService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
         Kernel.Bind<IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
         Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
         Kernel.Bind<IEncrypt>().To<Pelnero.BillingStatements.DataAccess.EncryptRsa>();
         Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
         Kernel.Bind<IDataIdDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillDataIdDao>();
         // RegisterETransAccountService is bound directly here, so its dependencies come from this
         // kernel's bindings rather than from RegisterETransAccountServiceFactory.
         Kernel.Bind<IRegisterETransAccountService>().To<RegisterETransAccountService>();
         Kernel.Bind<IUserInfoDao>().To<Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao>();
         Kernel.Load(new MessagePresenterBindings());
         Kernel.Load(new GlobalSettingsServiceBindings());
         Kernel.Load(new SettingsLocatorBindings());
         Kernel.Load(new OptionsDaoBindings());
         Kernel.Load(new TriPosServiceBinding());
      }
   }
}
