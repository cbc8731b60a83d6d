/*
 * Maps the message presenter and its view, which ElectronicBillingStatementsControllerFactory
 * loads first; both bindings are transient.
 */
using Brivino.Core;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Gui.WinForms;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class MessagePresenterBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IMessagePresenter>().To<MessagePresenter>();
            Bind<IMessageView>().To<MessageView>();
        }
    }
}
