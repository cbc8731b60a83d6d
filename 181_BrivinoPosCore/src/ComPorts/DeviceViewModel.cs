/*
 * Holds a device's display description and baud rate for binding.
 */
namespace Brivino.Pos.Core.ComPorts
{
    public class DeviceViewModel
    {
        public string Description { get; set; }

        public int BaudRate { get; set; }
    }
}
