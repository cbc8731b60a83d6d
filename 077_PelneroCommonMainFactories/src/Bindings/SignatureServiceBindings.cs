/*
 * Ninject module that binds the signature device, the signature service and the signature DAO. A
 * kernel that loads it can resolve the signature service together with the device and storage it
 * may need.
 */
using Pelnero.DorroRix.DataAccess;
using Rallato.Shared.Nondb;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.ValidateEPad;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class SignatureServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<ISignatureDevice>().To<SignatureDevice>();
            Bind<ISignatureService>().To<SignatureService>();
            Bind<ISignatureDao>().To<SignatureDao>();
        }
    }
}
