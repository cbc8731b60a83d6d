/*
 * Lane creation states; Unknown is zero, so an unset value reads as Unknown.
 */
namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public enum CreateLaneStatus
    {
        Unknown = 0,
        Success = 1,
        Updating = 2,
        TimedOut = 3
    }
}
