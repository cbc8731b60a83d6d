/*
 * Loads the message presenter module and binds IInsurancePayorController to
 * InsurancePayorController, which is everything this factory registers for building the payor
 * controller.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Rallato.AttachmentAPI.Controllers;
using Brivino.Core;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class InsurancePayorControllerFactory : NinjectFactory<IInsurancePayorController>, IFactory<IInsurancePayorController>
    {
        protected override void Configure()
        {
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Bind<IInsurancePayorController>().To<InsurancePayorController>();
        }
    }
}
