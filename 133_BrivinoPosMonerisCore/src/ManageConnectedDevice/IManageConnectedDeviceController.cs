/*
 * Contract for managing a connected device with store id and API token.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public interface IManageConnectedDeviceController
    {
        ManageConnectedDeviceResult Execute(string storeId, string apiToken);
    }
}
