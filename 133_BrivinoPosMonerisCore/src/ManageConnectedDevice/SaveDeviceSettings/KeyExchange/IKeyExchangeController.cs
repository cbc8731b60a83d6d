/*
 * Contract for a key exchange run from a COM port and ECR id.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange
{
    public interface IKeyExchangeController
    {
        UpdateDeviceResult Execute(string comPort, string ecrId);
    }
}
