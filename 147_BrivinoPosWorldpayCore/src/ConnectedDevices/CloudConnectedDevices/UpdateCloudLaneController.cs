/*
 * Thin wrapper that forwards an update to CloudLaneUseCase.Update and returns its result
 * unchanged; its static Factory is assigned from outside so callers can obtain instances.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class UpdateCloudLaneController
    {
        readonly CloudLaneUseCase cloudLaneUseCase; 
        public UpdateCloudLaneController(CloudLaneUseCase cloudLaneUseCase)
        {
            this.cloudLaneUseCase = cloudLaneUseCase;
        }

        public static IFactory<UpdateCloudLaneController> Factory { get; set; }

        public bool Execute(IDataId dataId, int laneId, string description, string idleMessage)
        {
            return cloudLaneUseCase.Update(dataId, laneId, description, idleMessage);
        }
    }
}
