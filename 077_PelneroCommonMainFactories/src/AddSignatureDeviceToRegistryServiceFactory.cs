/*
 * Registers the Ninject bindings needed to build an AddSignatureDeviceToRegistryService: an
 * options wrapper, data access for signature-device registration and local Worldpay settings, a
 * Worldpay settings locator, and modules for TriPOS, global settings and options data access.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class AddSignatureDeviceToRegistryServiceFactory : NinjectFactory<AddSignatureDeviceToRegistryService>, IFactory<AddSignatureDeviceToRegistryService>
    {
        protected override void Configure()
        {
            // Rebind removes any binding already present for IOptionsRecordWrapper before adding
            // this one, where Bind would add a second binding and make resolving it ambiguous.
            Kernel.Rebind <IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            //Configuration For Local Worldpay Settings
            Kernel.Bind<ISignatureDeviceRegistrationDao>().To<SignatureDeviceRegistrationDao>();
            Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            Kernel.Load(new TriPosServiceBinding());
            // ISettingsLocator is bound straight to WorldpaySettingsLocator here instead of
            // through SettingsLocatorBindings.
            Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
            Kernel.Load(new GlobalSettingsServiceBindings());

            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
