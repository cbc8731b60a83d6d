/*
 * Supplies the e-pad validation controller's kernel with one signature service binding and one
 * signature device binding, and nothing else.
 */
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.ValidateEPad;
using Rallato.Shared.Nondb;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
    public class ValidateEPadControllerFactory : NinjectFactory<ValidateEPadController>
    {
        protected override void Configure()
        {
            Kernel.Bind<ISignatureService>().To<SignatureService>();
            Kernel.Bind<ISignatureDevice>().To<SignatureDevice>();
        }
    }
}
