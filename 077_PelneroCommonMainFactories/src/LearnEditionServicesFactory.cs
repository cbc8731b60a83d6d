/*
 * Builds LearnEditionServices directly and registers no Ninject bindings.
 */
using Pelnero.Common.DataAccess;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
    public class LearnEditionServicesFactory : NinjectFactory<ILearnEditionServices>, IFactory<LearnEditionServices>
    {
        protected override void Configure()
        {
        }

        /// <summary>
        /// This explicit IFactory&lt;LearnEditionServices&gt;.Make bypasses the kernel and returns
        /// a new service over a new LearnEditionDao on every call.
        /// </summary>
        LearnEditionServices IFactory<LearnEditionServices>.Make()
        {
            return new LearnEditionServices(new LearnEditionDao());
        }
    }
}
