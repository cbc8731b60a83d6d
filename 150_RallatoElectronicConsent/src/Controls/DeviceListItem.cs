/*
 * Wraps one signature device's description, id and driver path for a combo box entry; the combo
 * shows each entry by its ToString, which returns the description.
 */
using Rallato.Shared.Nondb;

namespace Rallato.ElectronicConsent.Controls {
    /// <summary>
    /// Item to put in the combo
    /// </summary>
    internal class DeviceListItem {
        private readonly SignatureDevice.DeviceInfo m_device;

        /// <summary>
        /// Builds a new device record from loose values, which is how the fixed "Pointing Device"
        /// entry with an empty driver path is made.
        /// </summary>
        public DeviceListItem (string Desc, string DeviceId, string DllPath) {
            m_device = new SignatureDevice.DeviceInfo { Description = Desc, DeviceId = DeviceId, DriverPath = DllPath };
        }

        public DeviceListItem (SignatureDevice.DeviceInfo Device) {
            m_device = Device;
        }

        public string Description {
            get {
                return m_device.Description;
            }
        }

        public string DeviceId {
            get {
                return m_device.DeviceId;
            }
        }

        public string DriverPath {
            get {
                return m_device.DriverPath;
            }
        }

        public override string ToString () {
            return m_device.Description;
        }
    }
}
