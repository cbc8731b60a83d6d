/*
 * Exposes IOptionsDao through a Ninject kernel that loads only the options DAO binding module, so
 * the implementation is whatever that module registers.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class OptionsDaoFactory : NinjectFactory<IOptionsDao>, Brivino.Core.IFactory<IOptionsDao>
    {
        protected override void Configure()
        {
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
