/*
 * Maps the merchant host settings DAO to the Moneris implementation unconditionally, with no POS
 * provider check.
 */
using Pelnero.DorroRix.DataAccess.Moneris;
using Brivino.Pos.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class MonerisSettingsDaoBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IMerchantHostSettingsDao>().To<MonerisMerchantHostSettingsDao>();
        }
    }
}
