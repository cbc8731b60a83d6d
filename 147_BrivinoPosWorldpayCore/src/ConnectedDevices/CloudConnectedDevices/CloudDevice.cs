/*
 * Plain data holder for a cloud lane device: its description, lane number, status text and idle
 * message.
 */
namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class CloudDevice
    {
        public string Description { get; set; }
        public int LaneId { get; set; }
        public string Status { get; set; }
        public string IdleMessage { get; set; }
    }
}
