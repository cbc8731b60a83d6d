/*
 * Maps IPermissionsService to PermissionsService, with a new instance for every request under
 * Ninject's default transient scope.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.Security;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class PermissionsServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IPermissionsService>().To<PermissionsService>();
        }
    }
}
