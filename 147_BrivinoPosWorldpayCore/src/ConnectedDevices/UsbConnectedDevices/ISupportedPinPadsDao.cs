/*
 * Contract for loading the list of supported pin pads.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public interface ISupportedPinPadsDao
    {
        List<PinPad> Load();
    }
}
