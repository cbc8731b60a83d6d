/*
 * Holds a settable static factory for building these controllers; it stays null until something
 * assigns it.
 */
using Brivino.Core;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices
{
    public partial class ManageConnectedDeviceController
    {

        public static IFactory<ManageConnectedDeviceController> Factory { get; set; }

    }

}
