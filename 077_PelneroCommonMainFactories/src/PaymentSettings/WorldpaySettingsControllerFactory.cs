/*
 * Builds the Worldpay merchant-credentials controller for whichever payments settings screen hosts
 * it. Configure registers data access, Worldpay Express, options and permission services on the
 * Kernel. Make then resolves them, builds the health check and two registration services by hand,
 * and picks one registration service and one credentials use case from the runtime type of
 * parentUserControl. Both selections switch on the same three parent types, so a new settings
 * screen needs a case in each switch or it falls to the defaults.
 */
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.Common.Main.Factories.Bindings;
using Rallato.Common.Mvvm;
using Pelnero.Common.Services.Url;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.ImportOnlinePayments;
using Rallato.PaymentImport.ImportSettings;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.Notification;
using Rallato.PaymentImport.PostPayment;
using Rallato.PaymentImport.UI;
using Rallato.PaymentSettings.UI;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.RequestToPay.DataAccess;
using Rallato.RequestToPay.Entities;
using Rallato.RequestToPay.Settings;
using Rallato.Shared.Legacy;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Express;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class WorldpaySettingsControllerFactory : NinjectFactory<WorldpaySettingsController>,
        IFactory<WorldpaySettingsController>, IWorldpaySettingsControllerFactory
    {
        /// <summary>
        /// One logger per factory instance, used only to report a parent control type the
        /// credentials switch does not handle.
        /// </summary>
        private readonly ILog log = Logging.MakeLogger(typeof(WorldpaySettingsControllerFactory));

        protected override void Configure()
        {
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IWorldpaySettingsUserControl>().To<WorldpayMerchantCredentialsUserControl>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPostImportedPaymentsUseCase>().To<PostImportedPaymentsUseCase>();
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            Kernel.Bind<ICredentialSourcesService>().To<CredentialSourcesService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
            Kernel.Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IPracticePaySettingsDao>().To<PracticePaySettingsDao>();
            // This binding resolves to QuickBillService, which Make uses for a QuickBill parent
            // and for any unrecognised parent; PracticePay and RequestToPay parents get services
            // built by hand instead.
            Kernel.Bind<IRegisterWorldpayCredentialsService>().To<QuickBillService>();
            Kernel.Bind<Pelnero.BillingStatements.Settings.IEncrypt>().To<EncryptRsa>();
            Kernel.Bind<IExpressService>().To<ExpressService>();
            Kernel.Bind<ITriPosHeaderData>().To<TriPosHeaderData>();
            Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
            Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
            Kernel.Bind<IUrlService>().To<UrlService>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            Kernel.Bind<IOptionsDao>().To<OptionsDao>();
            Kernel.Bind<IWorldpayOptionsDao>().To<Rallato.WorldpaySettings.DataAccess.WorldpayOptionsDao>();
            
            // Make resolves IMessagePresenter, IGlobalWorldpaySettingsService and
            // IGlobalWorldpaySettingsDao with no direct Bind in this method, so those come from
            // these modules or from bindings already in the kernel.
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
            Kernel.Bind<IPracticePayFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IRequestToPaySettingsDao>().To<RequestToPaySettingsDao>();
        }

        public WorldpaySettingsController Make(IWorldpaySettingsUserControl control, object parentUserControl)
        {
            // Every Kernel.Get below runs only after PrepareFactory.
            PrepareFactory();

            var worldpayService = Kernel.Get<IGlobalWorldpaySettingsService>();
            var credentialSourcesService = Kernel.Get<ICredentialSourcesService>();
            var messagePresenter = Kernel.Get<IMessagePresenter>();
            var dataServicesCredentialDao = Kernel.Get<IDataServicesCredentialsDao>();
            var practicePaySettingsDao = Kernel.Get<IPracticePaySettingsDao>();
            var dataServicesDao = Kernel.Get<IDataServicesDao>();
            var globalProductionEnvDao = Kernel.Get<IGlobalWorldpaySettingsDao>();
            var quickBillAccountSettingsDao = Kernel.Get<IQuickBillAccountSettingsDao>();
            var expressService = Kernel.Get<IExpressService>();
            var triPosHeaderData = Kernel.Get<ITriPosHeaderData>();
            ICommandFactory commandFactory = Kernel.Get<ICommandFactory>();
            var requestToPaySettingsDao = Kernel.Get<IRequestToPaySettingsDao>();
            // Both the RequestToPay and PracticePay registration services are constructed from
            // already-resolved DAOs, bypassing the kernel's QuickBillService binding; both are
            // built on every call although at most one is chosen.
            var requestToPayRegistrationService = new RequestToPayRegistrationService(requestToPaySettingsDao);
            var practicePayRegistrationService = new PracticePayRegistrationService(dataServicesDao, practicePaySettingsDao, globalProductionEnvDao);
            var permissionsUseCase = Kernel.Get<IPermissionsUseCase>();
            var worldpayOptionsDao = Kernel.Get<IWorldpayOptionsDao>();
            
            // The health check combines the Express service, TriPos header data and message
            // presenter, and is handed only to the save use case.
            var healthCheck = new WorldpayExpressHealthCheckUseCase(expressService, triPosHeaderData, messagePresenter);

            // The registration service is chosen before the save and remove use cases are built,
            // because both take it.
            var registerService = LoadRegisterWorldpayCredentialsService(parentUserControl, practicePayRegistrationService, requestToPayRegistrationService);
            
            // Save and remove share one registration service; for a RequestToPay parent, both go
            // through the RequestToPay service.
            var saveSettingsUseCase = new SaveWorldpaySettingsUseCase(registerService, healthCheck, worldpayService);
            var removeSettingsUseCase = new RemoveWorldpaySettingsUseCase(registerService, worldpayOptionsDao);
            
            // Every resolved dependency is passed along, though each credentials class takes a
            // subset: the message presenter and data services credentials DAO reach only the
            // PracticePay variant, and the QuickBill account DAO only the QuickBill one.
            var useCase = LoadWorldpayMerchantCredentialsUseCase(control, parentUserControl, worldpayService, credentialSourcesService,
                practicePaySettingsDao, requestToPaySettingsDao, saveSettingsUseCase, removeSettingsUseCase, commandFactory, messagePresenter,
                dataServicesCredentialDao, quickBillAccountSettingsDao, permissionsUseCase);

            // If the parent type matched no case, useCase is null here and the controller receives
            // null.
            return new WorldpaySettingsController(useCase);
        }

        /// <summary>
        /// Chooses the credentials use case by pattern matching on the parent control's runtime
        /// type, building a different class in each case.
        /// </summary>
        private IWorldpayMerchantCredentialsUseCase LoadWorldpayMerchantCredentialsUseCase(
            IWorldpaySettingsUserControl worldpaySettingsUserControl,
            object parentUserControl, IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            ICredentialSourcesService credentialSourcesService, 
            IPracticePaySettingsDao practicePaySettingsDao, IRequestToPaySettingsDao requestToPaySettingsDao, SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase, RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, 
            ICommandFactory commandFactory,
            IMessagePresenter messagePresenter, IDataServicesCredentialsDao eTransCredentialsDao, IQuickBillAccountSettingsDao quickBillAccountSettingsDao,
            IPermissionsUseCase permissionsUseCase)
        {
            IWorldpayMerchantCredentialsUseCase credentialsUseCase = null;

            // Type patterns never match null, so a null parentUserControl takes the default
            // branch, as does any other type; a RequestToPaySettingsUserControl, for example,
            // yields RequestToPayWorldpayCredentials.
            switch (parentUserControl)
            {
                case PracticePaySettingsUserControl _:
                    credentialsUseCase = new Rallato.PaymentSettings.PracticePaySettings.PracticePayWorldpayCredentials(worldpaySettingsUserControl, globalWorldpaySettingsService,
                        credentialSourcesService, practicePaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase,
                        commandFactory, messagePresenter, eTransCredentialsDao, permissionsUseCase);
                    break;
                case QuickBillSettingsUserControl _:
                    credentialsUseCase = new Rallato.PaymentSettings.QuickBillSettings.QuickBillWorldpayCredentials(worldpaySettingsUserControl, globalWorldpaySettingsService,
                        credentialSourcesService, practicePaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase,
                        commandFactory, quickBillAccountSettingsDao, permissionsUseCase);
                    break;
                case RequestToPaySettingsUserControl _:
                    credentialsUseCase = new RequestToPayWorldpayCredentials(worldpaySettingsUserControl, globalWorldpaySettingsService,
                        credentialSourcesService, practicePaySettingsDao, requestToPaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase,
                        commandFactory, permissionsUseCase);
                    break;
                default:
                    log.Error($"New Worldpay Merchant control type detected, needs to be implemented");
                    break;
            }

            return credentialsUseCase;
        }
        
        /// <summary>
        /// PracticePay and RequestToPay parents get the prebuilt services passed in, while
        /// QuickBill and every other parent resolve the kernel's binding.
        /// </summary>
        private IRegisterWorldpayCredentialsService LoadRegisterWorldpayCredentialsService(object parentUserControl,
            IRegisterWorldpayCredentialsService practicePayService,
            IRegisterWorldpayCredentialsService requestToPayService)
        {
            IRegisterWorldpayCredentialsService registerService;
            switch (parentUserControl)
            {
                case PracticePaySettingsUserControl _:
                    registerService = practicePayService;
                    break;
                case RequestToPaySettingsUserControl _:
                    registerService = requestToPayService;
                    break;
                case QuickBillSettingsUserControl _:
                    registerService = Kernel.Get<IRegisterWorldpayCredentialsService>();
                    break;
                default:
                    // Unlike the credentials switch, this default does not log and still returns
                    // the kernel's QuickBillService, even for a null parent.
                    registerService = Kernel.Get<IRegisterWorldpayCredentialsService>();
                    break;
            }

            return registerService;
        }
    }
}
