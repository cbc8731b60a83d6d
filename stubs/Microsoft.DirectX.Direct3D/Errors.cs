// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the device-lost errors and the behaviour
// flags a device was made with. The stand-in device is never lost, so nothing here throws them.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public class DeviceLostException : Exception
    {
        public DeviceLostException() : base("The device has been lost.") { }
    }

    public class DeviceNotResetException : Exception
    {
        public DeviceNotResetException() : base("The device has been lost and can be reset.") { }
    }

    public class BehaviorFlags
    {
        public BehaviorFlags(CreateFlags flags) { }
    }
}
