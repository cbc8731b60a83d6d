/*
 * Supplies the bindings for a ConvertMonerisToWorldpayTokenService: modules for options, settings
 * lookup, global settings and TriPOS, plus the Express service and token data access.
 */
using Brivino.Core;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.TriPos.Api.Express;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ConvertMonerisToWorldpayTokenServiceFactory : NinjectFactory<ConvertMonerisToWorldpayTokenService>, IFactory<ConvertMonerisToWorldpayTokenService>
    {
        protected override void Configure()
        {            
            Kernel.Load(new OptionsDaoBindings()); 
            Kernel.Load(new SettingsLocatorBindings()); 
            Kernel.Load(new GlobalSettingsServiceBindings()); 
            Kernel.Load(new TriPosServiceBinding());

            // Ninject looks bindings up only when it resolves, so these Bind calls may come before
            // or after the Load calls without changing the result.
            Kernel.Bind<IExpressService>().To<ExpressService>();
            Kernel.Bind<ITokenDao>().To<TokenDao>();
        }
    }
}
