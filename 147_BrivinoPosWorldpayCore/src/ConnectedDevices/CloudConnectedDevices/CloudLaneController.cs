/*
 * Thin entry point that passes lane create and update requests unchanged to a CloudLaneUseCase and
 * returns its success flag.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class CloudLaneController
    {
        private readonly CloudLaneUseCase cloudLaneUseCase;

        /// <summary>
        /// Static and settable, so it has to be assigned before callers can obtain controllers
        /// through it.
        /// </summary>
        public static IFactory<CloudLaneController> Factory { get; set; }

        public CloudLaneController(CloudLaneUseCase cloudLaneUseCase)
        {
            this.cloudLaneUseCase = cloudLaneUseCase;
        }

        public bool Create(IDataId dataId, string description, string idleMessage, string activationCode)
        {
            return cloudLaneUseCase.Create(dataId, description, idleMessage, activationCode);
        }

        public bool Update(IDataId dataId, int laneId, string description, string idleMessage)
        {
            return cloudLaneUseCase.Update(dataId, laneId, description, idleMessage);
        }
    }
}
