/*
 * Sets up two Ninject-backed factories for the online-payment import screens. The first only
 * registers the import controller's view, data access, message presenter and command factory. The
 * second registers a wider set of settings, credential, options and Worldpay services, and adds
 * Make, which builds the settings controller around a control the caller supplies. Each Configure
 * fills the factory's Kernel, and Make calls PrepareFactory before it resolves anything, then
 * wires the use case by hand.
 */
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services.Url;
using Pelnero.DorroRix.DataAccess;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.ImportOnlinePayments;
using Rallato.PaymentImport.ImportSettings;
using Rallato.PaymentImport.PostPayment;
using Rallato.PaymentImport.UI;
using Rallato.PaymentSettings.UI;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories.ImportOnlinePayments
{
    public class ImportOnlinePaymentsControllerFactory : NinjectFactory<ImportOnlinePaymentsController>,
        IFactory<ImportOnlinePaymentsController>
    {
        /// <summary>
        /// Each Bind maps one interface to one class; binding the same interface twice in this
        /// kernel would leave Ninject with two candidates when it resolves that interface.
        /// </summary>
        protected override void Configure()
        {
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            // The view and command factory are WPF types, so a controller built from this kernel
            // is tied to the WPF UI.
            Kernel.Bind<IImportOnlinePaymentsView>().To<ImportOnlinePaymentsView>();
            Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
        }
    }

    public class ImportOnlinePaymentSettingsControllerFactory : NinjectFactory<OnlinePaymentSettingsController>,
        IFactory<OnlinePaymentSettingsController>,
        IOnlinePaymentSettingsControllerFactory
    {
        protected override void Configure()
        {
            // Rebind, unlike the Bind calls around it, replaces any IOptionsRecordWrapper binding
            // already in the kernel instead of adding a second one.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IOnlinePaymentSettingsUserControl>().To<OnlinePaymentSettingsUserControl>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPostImportedPaymentsUseCase>().To<PostImportedPaymentsUseCase>();
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            Kernel.Bind<ICredentialSourcesService>().To<CredentialSourcesService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
            Kernel.Bind<IPaymentTypeService>().To<PaymentTypeService>();
            Kernel.Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IPracticePaySettingsDao>().To<PracticePaySettingsDao>();
            Kernel.Bind<IRegisterWorldpayCredentialsService>().To<PracticePayRegistrationService>();
            Kernel.Bind<Pelnero.BillingStatements.Settings.IEncrypt>().To<EncryptRsa>();
            Kernel.Bind<Brivino.TriPos.Api.Express.IExpressService>().To<Brivino.TriPos.Api.Express.ExpressService>();
            // global:: anchors the name at the root namespace, so it cannot resolve against a
            // nested namespace that also starts with Pelnero.
            Kernel.Bind<Brivino.TriPos.Api.ITriPosHeaderData>().To<global::Pelnero.DorroRix.DataAccess.Worldpay.TriPosHeaderData>();
            Kernel.Bind<IOptionsDao>().To<OptionsDao>();
            Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
            // IDataIdDao is served by the same class as IDataServicesCredentialsDao but through
            // its own binding, so under Ninject's default transient scope each interface gets a
            // separate instance.
            Kernel.Bind<IDataIdDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
            Kernel.Bind<Pelnero.Common.Services.Url.IUrlService>().To<UrlService>();
            Kernel.Bind<Pelnero.BillingStatements.Settings.IUserInfoDao>().To<Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao>();
            Kernel.Bind<IOnlinePaymentSettingsUseCase>().To<OnlinePaymentSettingsUseCase>();

            // Loading modules adds their bindings to this same kernel after the direct ones, so
            // resolution here also depends on what these modules register.
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
        }
        
        /// <summary>
        /// The caller passes in the control it already holds, rather than the kernel creating
        /// IOnlinePaymentSettingsUserControl from its binding.
        /// </summary>
        public OnlinePaymentSettingsController Make(IOnlinePaymentSettingsUserControl control)
        {
            // PrepareFactory is called ahead of every Kernel.Get below; keep that order when
            // adding resolutions.
            PrepareFactory();
            var generalSettingsDao = Kernel.Get<IGeneralSettingsDao>();
            var paymentTypeService = Kernel.Get<IPaymentTypeService>();
            var userInfo = Kernel.Get<Pelnero.BillingStatements.Settings.IUserInfoDao>();

            // The use case is built directly, so the kernel's IOnlinePaymentSettingsUseCase
            // binding is not used on this path, and the command factory is a new CommandFactoryWpf
            // rather than one resolved from the kernel.
            var useCase = new OnlinePaymentSettingsUseCase(control, generalSettingsDao, paymentTypeService, userInfo ,new CommandFactoryWpf());

            return new OnlinePaymentSettingsController(useCase);
        }
    }
}
