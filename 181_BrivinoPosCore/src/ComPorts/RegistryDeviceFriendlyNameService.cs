/*
 * Gives port names from the registry's serial-port map. The map under
 * HKLM\HARDWARE\DEVICEMAP\SERIALCOMM is read once per instance and cached. Each value name becomes
 * a description, and its data becomes the port. Lookups then match the port without regard to
 * case. With Priority 1, this service is asked after higher-priority services.
 */
using System;
using System.Collections.Generic;
using Brivino.Pos.Entities;
using Microsoft.Win32;

namespace Brivino.Pos.Core.ComPorts
{
    public class RegistryDeviceFriendlyNameService : IDeviceFriendlyNameService
    {
        private List<ComPort> registryComPorts;
        public byte Priority { get; } = 1;

        public string GetFriendlyName(string port)
        {
            foreach (var device in RegistryComPorts)
            {
                if (string.Equals(port, device.Port, StringComparison.CurrentCultureIgnoreCase))
                {
                    return device.Description;
                }
            }

            return null;
        }

        private List<ComPort> RegistryComPorts
        {
            get
            {
                // Loaded on first use only; ports added later stay unseen for this instance.
                if (registryComPorts == null)
                    GetRegistryComPorts();

                return registryComPorts;
            }
        }

        private void GetRegistryComPorts()
        {
            registryComPorts = new List<ComPort>();
            var registryKey = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
            // If the key is missing, the list stays empty and every lookup returns null.
            if (registryKey != null)
            {
                var valueNames = registryKey.GetValueNames();
                foreach (var valueName in valueNames)
                {
                    // A value named "\Device\Serial0" with data "COM1" yields port "COM1"
                    // described as "\Device\Serial0".
                    registryComPorts.Add(new ComPort { Description = valueName, Port = registryKey.GetValue(valueName).ToString() });
                }
            }
            registryKey?.Close();
        }
    }
}
