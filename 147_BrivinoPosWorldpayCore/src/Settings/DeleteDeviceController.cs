/*
 * Thin entry point that passes a delete request for a lane straight to DeleteDeviceUseCase and
 * returns its result; the static Factory property lets callers obtain an instance through an
 * assigned factory.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class DeleteDeviceController
    {
        public static IFactory<DeleteDeviceController> Factory { get; set; }
        private readonly DeleteDeviceUseCase deleteDeviceUseCase;

        public DeleteDeviceController(DeleteDeviceUseCase deleteDeviceUseCase)
        {
            this.deleteDeviceUseCase = deleteDeviceUseCase;
        }

        public RemoveDeviceResult Execute(IDataId dataId, int laneId)
        {
            return deleteDeviceUseCase.Execute(dataId, laneId);
        }
    }
}
