/*
 * Maps the local terminal settings service and its DAO. IOptionsRecordWrapper uses Rebind, so
 * loading this alongside other modules that also map it leaves only one binding.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class LocalDorroRixSettingsServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<ILocalDorroRixSettingsService>().To<TerminalSettingsService>();
            Bind<ITerminalSettingsDao>().To<LocalDorroRixSettingsDao>();
            Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
        }
    }
}
