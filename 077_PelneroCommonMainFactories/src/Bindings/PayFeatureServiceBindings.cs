/*
 * Ninject module that maps the POS core pay feature service interface, named by its full
 * namespace, to the PayFeatureService implementation.
 */
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class PayFeatureServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<Brivino.Pos.Core.PayFeatureService.IPayFeatureService>().To<PayFeatureService>();
        }
    }
}
