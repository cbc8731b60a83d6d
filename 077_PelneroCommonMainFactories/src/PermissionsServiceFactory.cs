/*
 * Adds no bindings, so Make relies on Ninject's implicit self-binding of the concrete
 * PermissionsService.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
	public class PermissionsServiceFactory : NinjectFactory<PermissionsService>, IFactory<PermissionsService>
	{
		protected override void Configure()
		{
		}
	}
}
