/*
 * Sets up the kernel for the required attachment controller: the message presenter module plus an
 * explicit binding for the controller's interface.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Rallato.AttachmentAPI.Controllers;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class RequiredAttachmentControllerFactory : NinjectFactory<IRequiredAttachmentController>
    {
        protected override void Configure()
        {
            Kernel.Load(new MessagePresenterBindings());

            Kernel.Bind<IRequiredAttachmentController>().To<RequiredAttachmentController>();
        }
    }
}
