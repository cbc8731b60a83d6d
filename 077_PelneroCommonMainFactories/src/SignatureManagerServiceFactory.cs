/*
 * An internal factory with no bindings; SignatureManagerService comes from Ninject's implicit
 * self-binding.
 */
using Brivino.Core;
using SignatureManager;

namespace Pelnero.Common.Main.Factories
{
	internal class SignatureManagerServiceFactory : NinjectFactory<SignatureManagerService>, IFactory<SignatureManagerService>
	{
		protected override void Configure()
		{
		}
	}
}
