/*
 * Maps the payment type DAO and the payment type service, each created afresh per request under
 * Ninject's default transient scope.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class PaymentTypeServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            Bind<IPaymentTypeService>().To<PaymentTypeService>();
        }
    }
}
