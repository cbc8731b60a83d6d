/*
 * Configures the kernel for the controller that removes a Moneris account, using only shared
 * binding modules after setting the options record wrapper.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Moneris.Core.RemoveMonerisAccount;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Moneris
{
    public class RemoveMonerisAccountControllerFactory : NinjectFactory<RemoveMonerisAccountController>
    {
        protected override void Configure()
        {
            // This Rebind affects only bindings that exist before it, since every module here is
            // loaded afterwards.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
        }
    }
}
