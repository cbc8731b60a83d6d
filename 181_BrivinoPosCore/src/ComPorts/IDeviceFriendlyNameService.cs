/*
 * Declares a port-to-name lookup; DeviceDetectionService asks higher Priority values first.
 */
namespace Brivino.Pos.Core.ComPorts
{
    public interface IDeviceFriendlyNameService
    {
        byte Priority { get; }

        string GetFriendlyName(string port);
    }
}
