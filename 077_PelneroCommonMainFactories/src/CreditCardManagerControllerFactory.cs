/*
 * Supplies the credit card manager controller from a private kernel that binds its WinForms view,
 * its presenter, the Faircom token and patient DAOs, and the message presenter module. The
 * concrete controller class itself comes from Ninject's implicit self-binding.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.Gui.WinForms;
using Brivino.Core;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.TokenizeCreditCard;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class CreditCardManagerControllerFactory : NinjectFactory<CreditCardManagerController>, IFactory<CreditCardManagerController>
	{
		protected override void Configure()
		{
			Kernel.Bind<ICreditCardManagerView>().To<CreditCardManagerView>();
			Kernel.Bind<ICreditCardManagerPresenter>().To<CreditCardManagerPresenter>();
			Kernel.Bind<ICreditCardTokenDao>().To<Pelnero.DataAccess.Faircom.CreditCardTokenDao>();
			Kernel.Bind<IPatientDao>().To<Pelnero.DataAccess.Faircom.PatientDao>();
			Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
		}
	}
}
