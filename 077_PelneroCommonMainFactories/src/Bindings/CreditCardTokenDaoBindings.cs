/*
 * Ninject module that maps the credit card token DAO interface to its Faircom-namespace
 * implementation.
 */
using Pelnero.DataAccess.Faircom;
using Brivino.Pos.Core.TokenizeCreditCard;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class CreditCardTokenDaoBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<ICreditCardTokenDao>().To<CreditCardTokenDao>();
        }
    }
}
