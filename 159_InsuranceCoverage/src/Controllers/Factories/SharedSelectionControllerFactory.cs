/*
 * Make returns a new parameterless SharedSelectionController on each call.
 */
using Brivino.Core;

namespace InsuranceCoverage.Controllers.Factories
{
    public class SharedSelectionControllerFactory : IFactory<ISharedSelectionController>
    {
        public ISharedSelectionController Make()
        {
            return new SharedSelectionController();
        }
    }
}
