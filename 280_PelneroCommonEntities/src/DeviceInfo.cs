/*
 * Holds a device's identifier together with its descriptive text.
 */
namespace Pelnero.Common.Entities
{
    public class DeviceInfo
    {
        public string Id { get; set; }
        public string Description { get; set; }
    }
}
