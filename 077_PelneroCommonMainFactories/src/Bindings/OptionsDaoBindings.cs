/*
 * Maps the options DAO and binds the options provider service to DBOptionsProviderService;
 * ElectronicBillingStatementsControllerFactory loads this module after its own bindings.
 */
using Pelnero.DorroRix.DataAccess;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Brivino.Pos.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class OptionsDaoBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IOptionsDao>().To<OptionsDao>();
            Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
        }
    }
}
