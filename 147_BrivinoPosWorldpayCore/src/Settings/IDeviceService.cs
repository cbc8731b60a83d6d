/*
 * Declares device lookups for a data id: either the whole list of device view models or the one
 * for a lane.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public interface IDeviceService
    {
        List<DeviceViewModel> GetDevices(IDataId dataId);

        DeviceViewModel GetDevice(IDataId dataId, int laneId);
    }
}
