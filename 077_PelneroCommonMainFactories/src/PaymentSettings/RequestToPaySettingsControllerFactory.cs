/*
 * Builds a RequestToPaySettingsController from a Request to Pay user control and a Worldpay user
 * control. Configure binds Worldpay settings, permissions, feature flags, data services and URL
 * services. Make resolves the permissions use case, credentials DAO, feature flipper service and
 * data services DAO from the kernel, then assembles the use case and controller by hand.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Services.Url;
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentSettings.Entities;
using Rallato.RequestToPay.Settings;
using Rallato.Shared.Legacy;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class RequestToPaySettingsControllerFactory : NinjectFactory<RequestToPaySettingsController>, IFactory<RequestToPaySettingsController>, IRequestToPaySettingsControllerFactory
    {
        protected override void Configure()
        {
            Kernel.Bind<IWorldpaySettingsController>().To<WorldpaySettingsController>();
            Kernel.Bind<IPaymentSettingsModuleController>().To<RequestToPaySettingsController>();
            Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
            Kernel.Bind<IUrlService>().To<UrlService>();
        }

        /// <summary>
        /// PrepareFactory runs first so that every Kernel.Get below uses the configured kernel. The
        /// two user controls come from the caller because the kernel cannot supply them.
        /// </summary>
        public RequestToPaySettingsController Make(IRequestToPaySettingsUserControl requestToPaySettingsUserControl, IWorldpaySettingsUserControl worldpaySettingsUserControl)
        {
            PrepareFactory();
            IPermissionsUseCase permissionsUseCase = Kernel.Get<IPermissionsUseCase>();
            IDataServicesCredentialsDao dataServicesCredentialsDao = Kernel.Get<IDataServicesCredentialsDao>();
            IPosFeatureFlipperService posFeatureFlipperService = Kernel.Get<IPosFeatureFlipperService>();
            IDataServicesDao dataServicesDao = Kernel.Get<IDataServicesDao>();

            // The permissions use case goes to the controller, not to the Request to Pay use case,
            // while the feature flipper and data services reach only the use case.
            return new RequestToPaySettingsController(
                new RequestToPaySettingsUseCase(requestToPaySettingsUserControl,
                    worldpaySettingsUserControl,
                    posFeatureFlipperService,
                    dataServicesCredentialsDao,
                    dataServicesDao,
                    new CommandFactoryWpf()),
                permissionsUseCase);
        }
    }
}
