/*
 * Binds what a GetSignatureFromDeviceController needs: the lane signature use case, the options
 * wrapper, local Worldpay settings access, four shared modules and a signature DAO.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Signatures;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class GetSignatureFromDeviceControllerFactory :  NinjectFactory<GetSignatureFromDeviceController>, IFactory<GetSignatureFromDeviceController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IGetSignatureUseCase>().To<GetLaneSignatureUseCase>();
            // Rebind clears any existing IOptionsRecordWrapper binding first, so this one is not
            // added alongside another.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();

            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new TriPosServiceBinding());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new OptionsDaoBindings());
            // The full namespace selects the SignatureDao from Pelnero.DataAccess.Faircom; an
            // unqualified name would be resolved through this file's usings instead.
            Kernel.Bind<ISignatureDao>().To<Pelnero.DataAccess.Faircom.SignatureDao>();
        }
    }
}
