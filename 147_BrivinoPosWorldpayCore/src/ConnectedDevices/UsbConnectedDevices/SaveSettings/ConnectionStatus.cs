/*
 * Device lookup result, with NotFound as the zero default value.
 */
namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public enum ConnectionStatus
    {
        NotFound = 0,
        Found = 1,
    }
}
