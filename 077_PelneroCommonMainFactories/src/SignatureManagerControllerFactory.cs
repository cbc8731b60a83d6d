/*
 * Builds the signature manager controller with its use case, presenter, window, view model and
 * list data service all bound in this factory's kernel, so the whole screen stack comes from a
 * single resolution.
 */
using Rallato.Shared.Legacy;
using Brivino.Core;
using SignatureManager;
using SignatureManager.Entities;

namespace Pelnero.Common.Main.Factories
{
	public class SignatureManagerControllerFactory : NinjectFactory<SignatureManagerController>, IFactory<SignatureManagerController>
	{
		protected override void Configure()
		{
			Kernel.Bind<ISignatureManagerUseCase>().To<SignatureManagerUseCase>();
			Kernel.Bind<ISignatureManagerPresenter>().To<SignatureManagerPresenter>();
			Kernel.Bind<ISignatureManagerView>().To<SignatureManagerWindow>();
			Kernel.Bind<ISignatureManagerViewModel>().To<SignatureManagerViewModel>();
			Kernel.Bind<ISignatureManagerListDataService>().To<SignatureManagerListDataService>();
		}
	}
}
