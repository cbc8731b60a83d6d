/*
 * Base for friendly-name lookups that find devices through WMI. A subclass supplies the device
 * service names to search. On the first lookup, the class queries Win32_PnPEntity for devices
 * whose Service matches any of those names and reads each device's PortName from the registry. The
 * results are cached in a list. Later lookups only compare the requested port, ignoring case,
 * against that cached list.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Brivino.Pos.Entities;
using Microsoft.Win32;

namespace Brivino.Pos.Core.ComPorts
{
    public abstract class DeviceFriendlyNameService : IDeviceFriendlyNameService
    {
        /// <summary>
        /// Priority 9 puts these services ahead of RegistryDeviceFriendlyNameService (Priority 1)
        /// in DeviceDetectionService's ordering.
        /// </summary>
        public byte Priority { get; } = 9;
        private List<ComPort> pinPadDeviceObjects;

        public string GetFriendlyName(string port)
        {
            foreach (var device in PinPadDevices)
            {
                if (string.Equals(port, device.Port, StringComparison.CurrentCultureIgnoreCase))
                {
                    return device.Description;
                }
            }

            return null;
        }

        public abstract List<string> GetDeviceServiceNames();

        /// <summary>
        /// The device list is built once per instance and never refreshed, so a device attached
        /// after the first lookup is not found.
        /// </summary>
        private List<ComPort> PinPadDevices
        {
            get
            {
                if (pinPadDeviceObjects == null)
                    GetPinPadDevicesFromDeviceManager();

                return pinPadDeviceObjects;
            }
        }

        private void GetPinPadDevicesFromDeviceManager()
        {
            pinPadDeviceObjects = new List<ComPort>();

            // At least one name is required, because the first entry is read without a count
            // check.
            var serviceNames = GetDeviceServiceNames();

            // For names "a" and "b" the clause becomes "Service = 'a' or Service = 'b'". A null
            // name escapes to null and concatenates as an empty value.
            var whereClause = "Service = '" + EscapeWqlValue(serviceNames[0]) + "'";
            for (var i = 1; i < serviceNames.Count; i++)
                whereClause += " or Service = '" + EscapeWqlValue(serviceNames[i]) + "'";

            var searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity where (" + whereClause + ")");
            var instances = searcher.Get();

            foreach (var instance in instances)
            {
                pinPadDeviceObjects.Add(new ComPort
                {
                    Description = instance.GetPropertyValue("Name").ToString(),
                    Port = GetIngenicoComPortFromRegistry(instance.GetPropertyValue("DeviceID").ToString())
                });
            }
        }

        /// <summary>
        /// Doubles backslashes and prefixes single quotes with a backslash, so a name cannot end
        /// the quoted WQL string early.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Reads PortName under the device's Enum key. If the key or the value is missing, the port
        /// is null, and that device then matches no port name.
        /// </summary>
        private string GetIngenicoComPortFromRegistry(string deviceId)
        {
            var registryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\" + deviceId + @"\Device Parameters");
            var port = registryKey?.GetValue("PortName")?.ToString();
            registryKey?.Close();
            return port;
        }
    }
}
