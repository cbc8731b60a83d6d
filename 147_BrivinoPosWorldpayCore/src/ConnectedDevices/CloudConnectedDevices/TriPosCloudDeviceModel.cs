/*
 * Plain data passed from the devices use case to the presenter, describing one cloud lane and the
 * data id it belongs to.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class TriPosCloudDeviceModel
    {
        public string Description { get; set; }
        public string ActivationCode { get; set; }
        public int LaneId { get; set; }
        public string IdleMessage { get; set; }
        public IDataId DataId { get; set; }
    }    
}
