/*
 * Builds a SaveWorldpayMerchantCredentialsController whose credentials use case is chosen by the
 * runtime type of the settings screen that hosts the Worldpay control. Configure fills the Ninject
 * kernel with interface-to-class bindings. Make then resolves services from that kernel, builds
 * the registration, health-check, save and remove use cases by hand, and passes them down into one
 * screen-specific use case. Both private helpers branch on the parent control's type, so the
 * registration service and the credentials use case are picked from the same argument.
 */
using Rallato.WorldpaySettings;
using Ninject;
using Ninject.Modules;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Common.DataAccess;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.PostPayment;
using Rallato.PaymentSettings.PracticePaySettings;
using Rallato.PaymentSettings.QuickBillSettings;
using Rallato.PaymentSettings.UI;
using Rallato.RequestToPay.DataAccess;
using Rallato.RequestToPay.Entities;
using Rallato.RequestToPay.Settings;
using Rallato.Shared.Legacy;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Express;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Core.Ui.Wpf;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class SaveWorldpayMerchantCredentialsControllerFactory : NinjectFactory<SaveWorldpayMerchantCredentialsController>, IFactory<SaveWorldpayMerchantCredentialsController>, ISaveWorldpayMerchantCredentialsControllerFactory
    {
        /// <summary>
        /// Each Bind maps one interface to one class with Ninject's default transient scope, so
        /// every Kernel.Get or injection of that interface produces a fresh instance.
        /// </summary>
        protected override void Configure()
        {
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPostImportedPaymentsUseCase>().To<PostImportedPaymentsUseCase>();
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            Kernel.Bind<ICredentialSourcesService>().To<CredentialSourcesService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
            Kernel.Bind<IPaymentTypeService>().To<PaymentTypeService>();
            Kernel.Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IPracticePaySettingsDao>().To<PracticePaySettingsDao>();

            // QuickBillService is reached through this binding only as the fallback in
            // LoadRegisterWorldpayCredentialsService, when the parent is neither a PracticePay nor
            // a RequestToPay settings control.
            Kernel.Bind<IRegisterWorldpayCredentialsService>().To<QuickBillService>();          
            Kernel.Bind<IEncrypt>().To<EncryptRsa>();
            Kernel.Bind<IExpressService>().To<ExpressService>();
            Kernel.Bind<ITriPosHeaderData>().To<TriPosHeaderData>();

            Kernel.Bind<IOptionsDao>().To<OptionsDao>();
            Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();

            // DataServicesCredentialsDao is registered under both IDataServicesCredentialsDao and
            // IDataIdDao; with transient scope the two interfaces still resolve to separate
            // objects.
            Kernel.Bind<IDataIdDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
            Kernel.Bind<Pelnero.Common.Services.Url.IUrlService>().To<Pelnero.Common.Services.Url.UrlService>();

            // Core bindings
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();

            // IMessagePresenter, IGlobalWorldpaySettingsService and IGlobalWorldpaySettingsDao are
            // resolved in Make but have no Bind call in this method, so resolving them depends on
            // bindings registered some other way, such as by these loaded modules.
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());


            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
            Kernel.Bind<IRequestToPaySettingsDao>().To<RequestToPaySettingsDao>();
            // The fully qualified class name selects this WorldpayOptionsDao. Make hands it only
            // to RemoveWorldpaySettingsUseCase.
            Kernel.Bind<IWorldpayOptionsDao>().To<Rallato.WorldpaySettings.DataAccess.WorldpayOptionsDao>();
            Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
        }

        /// <summary>
        /// parentUserControl is typed as object because only its runtime type matters here. It
        /// selects both the registration service and the credentials use case. A parent of any
        /// other type, including null, yields a controller built around a null use case.
        /// </summary>
        public SaveWorldpayMerchantCredentialsController Make(IWorldpaySettingsUserControl worldpaySettingsUserControl, object parentUserControl)
        {
            // Called ahead of every Kernel.Get in this method.
            PrepareFactory();

            // Each service is resolved once per Make call and the same instance is shared by every
            // consumer built below. For example, messagePresenter goes to both the health check
            // and the PracticePay credentials use case, and practicePaySettingsDao goes to the
            // registration service and to every credentials variant.
            var globalWorldpaySettingsService = Kernel.Get<IGlobalWorldpaySettingsService>();
            var credentialSourcesService = Kernel.Get<ICredentialSourcesService>();
            var messagePresenter = Kernel.Get<IMessagePresenter>();
            var eTransCredentialsDao = Kernel.Get<IDataServicesCredentialsDao>();
            var practicePaySettingsDao = Kernel.Get<IPracticePaySettingsDao>();
            var dataServicesDao = Kernel.Get<IDataServicesDao>();
            var worldpaySettingsDao = Kernel.Get<IGlobalWorldpaySettingsDao>();
            var quickBillAccountSettingsDao = Kernel.Get<IQuickBillAccountSettingsDao>();
            var expressTerminalService = Kernel.Get<IExpressService>();
            var triPosHeaderData = Kernel.Get<ITriPosHeaderData>();
            var commandFactory = Kernel.Get<ICommandFactory>();
            var permissionsUseCase = Kernel.Get<IPermissionsUseCase>();
            var requestToPaySettingsDao = Kernel.Get<IRequestToPaySettingsDao>();
            var worldpayOptionsDao = Kernel.Get<IWorldpayOptionsDao>();
            
            // This is built on every call, even though LoadRegisterWorldpayCredentialsService
            // returns it only for a PracticePay parent.
            PracticePayRegistrationService practicePayRegistrationService = new PracticePayRegistrationService(
                                                                            dataServicesDao,
                                                                            practicePaySettingsDao,
                                                                            worldpaySettingsDao);

            // The health check is used only inside SaveWorldpaySettingsUseCase, which receives it
            // together with the registration service.
            var worldpayExpressHealthCheckUseCase = new WorldpayExpressHealthCheckUseCase(
                expressTerminalService,
                triPosHeaderData,
                messagePresenter);

            // The RequestToPay registration service is also created inline on every call.
            // Whichever service is selected here is then given to both the save and the remove use
            // case, so saving and removing credentials go through the same registration path.
            var registerWorldpayCredentialsService = LoadRegisterWorldpayCredentialsService(parentUserControl, practicePayRegistrationService, new RequestToPayRegistrationService(requestToPaySettingsDao));

            var saveWorldpaySettingsUseCase = new SaveWorldpaySettingsUseCase(registerWorldpayCredentialsService,
                                                                    worldpayExpressHealthCheckUseCase, 
                                                                    globalWorldpaySettingsService);

            // Removal needs only the shared registration service plus worldpayOptionsDao, and has
            // no link to the global settings service.
            var removeWorldpaySettingsUseCase = new RemoveWorldpaySettingsUseCase(registerWorldpayCredentialsService, worldpayOptionsDao);                              


            // The save and remove use cases reach the controller only through this use case, which
            // is the sole argument the controller receives.
            var worldpayMerchantCredentialsUseCase = LoadWorldpayMerchantCredentialsUseCase(worldpaySettingsUserControl,
                                                                    parentUserControl, 
                                                                    globalWorldpaySettingsService, 
                                                                    credentialSourcesService, 
                                                                    practicePaySettingsDao,
                                                                    requestToPaySettingsDao,
                                                                    saveWorldpaySettingsUseCase,
                                                                    removeWorldpaySettingsUseCase, 
                                                                    commandFactory, 
                                                                    messagePresenter,
                                                                    eTransCredentialsDao,
                                                                    quickBillAccountSettingsDao,
                                                                    permissionsUseCase);

            var saveWorldpaySettingsController = new SaveWorldpayMerchantCredentialsController(worldpayMerchantCredentialsUseCase);

            return saveWorldpaySettingsController;
        }

        /// <summary>
        /// The three variants receive different subsets of the dependencies. Only PracticePay gets
        /// messagePresenter and eTransCredentialsDao, only QuickBill gets
        /// quickBillAccountSettingsDao, and only RequestToPay gets requestToPaySettingsDao. All
        /// three share the services, DAOs and use cases passed here, including
        /// practicePaySettingsDao.
        /// </summary>
        private IWorldpayMerchantCredentialsUseCase LoadWorldpayMerchantCredentialsUseCase(IWorldpaySettingsUserControl worldpaySettingsUserControl,
            object parentUserControl,
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            ICredentialSourcesService credentialSourcesService,
            IPracticePaySettingsDao practicePaySettingsDao,
            IRequestToPaySettingsDao requestToPaySettingsDao,
            SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase,
            RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase,
            ICommandFactory commandFactory,
            IMessagePresenter messagePresenter,
            IDataServicesCredentialsDao eTransCredentialsDao,
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao,
            IPermissionsUseCase permissionsUseCase)
        {
            // The variable starts as null and stays null when no branch matches. For example, a
            // null parent fails every `is` test.
            IWorldpayMerchantCredentialsUseCase worldpayMerchantCredentialsUseCase = null;
            // The type tests run in order and the first match wins. For a
            // QuickBillSettingsUserControl parent, the first test is false and the second builds
            // QuickBillWorldpayCredentials.
            if (parentUserControl is PracticePaySettingsUserControl)
                worldpayMerchantCredentialsUseCase = new PracticePayWorldpayCredentials(worldpaySettingsUserControl,
                                                                                        globalWorldpaySettingsService,
                                                                                        credentialSourcesService,
                                                                                        practicePaySettingsDao,
                                                                                        saveWorldpaySettingsUseCase,
                                                                                        removeWorldpaySettingsUseCase,
                                                                                        commandFactory,
                                                                                        messagePresenter,
                                                                                        eTransCredentialsDao,
                                                                                        permissionsUseCase);

            else if (parentUserControl is QuickBillSettingsUserControl)
                worldpayMerchantCredentialsUseCase = new QuickBillWorldpayCredentials(worldpaySettingsUserControl,
                                                                                      globalWorldpaySettingsService,
                                                                                      credentialSourcesService,
                                                                                      practicePaySettingsDao,
                                                                                      saveWorldpaySettingsUseCase,
                                                                                      removeWorldpaySettingsUseCase,
                                                                                      commandFactory,
                                                                                      quickBillAccountSettingsDao,
                                                                                      permissionsUseCase);

            else if (parentUserControl is RequestToPaySettingsUserControl)
                worldpayMerchantCredentialsUseCase = new RequestToPayWorldpayCredentials(worldpaySettingsUserControl,
                                                                                      globalWorldpaySettingsService,
                                                                                      credentialSourcesService,
                                                                                      practicePaySettingsDao,
                                                                                      requestToPaySettingsDao,
                                                                                      saveWorldpaySettingsUseCase,
                                                                                      removeWorldpaySettingsUseCase,
                                                                                      commandFactory,
                                                                                      permissionsUseCase);
            // The result can be null, and Make passes it straight into the controller constructor
            // without a check.
            return worldpayMerchantCredentialsUseCase;
        }

        /// <summary>
        /// A PracticePay parent gets the PracticePay service and a RequestToPay parent gets the
        /// RequestToPay service. Every other parent, including QuickBill and null, falls through to
        /// the kernel. Both prebuilt services are always constructed by the caller, even when
        /// neither one is returned.
        /// </summary>
        private IRegisterWorldpayCredentialsService LoadRegisterWorldpayCredentialsService(object parentUserControl, 
                                                                                            PracticePayRegistrationService practicePayRegistrationService,
                                                                                            RequestToPayRegistrationService requestToPayRegistrationService)
        {
            if (parentUserControl is PracticePaySettingsUserControl)
                return practicePayRegistrationService;
            if (parentUserControl is RequestToPaySettingsUserControl)
                return requestToPayRegistrationService;

            // The kernel creates a new QuickBillService here and injects its constructor
            // dependencies from the bindings made in Configure.
            return Kernel.Get<IRegisterWorldpayCredentialsService>();
        }
    }
}
