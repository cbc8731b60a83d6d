/*
 * Contract for loading cloud devices as a list, with no arguments.
 */
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public interface ITriPosCloudDeviceService
    {
        List<CloudDevice> GetDevices();
    }
}
