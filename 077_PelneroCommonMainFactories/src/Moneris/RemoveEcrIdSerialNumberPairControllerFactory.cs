/*
 * Prepares the kernel for the controller that removes an ECR ID and serial number pair, binding
 * the message presenter and view directly instead of loading a presenter module.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Moneris
{
    public class RemoveEcrIdSerialNumberPairControllerFactory : NinjectFactory<RemoveEcrIdSerialNumberPairController>
    {
        protected override void Configure()
        {
            // Rebind clears any earlier binding for this service, but a module loaded after it
            // that binds the same service would add a second binding.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
            Kernel.Bind<IMessageView>().To<MessageView>();
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
        }
    }
}
