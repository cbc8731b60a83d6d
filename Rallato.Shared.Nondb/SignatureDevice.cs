using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// The signing devices registered on this workstation and the one in use.
    /// </summary>
    public interface ISignatureDevice
    {
        string GetCurrentSigningDeviceId();
        string GetSigningDeviceDllPath(string deviceId);
        IESignatureDevice CreateDeviceInstance(string driverPath);
        SignatureDevice.DeviceInfo[] GetRegisteredDevices();
    }

    /// <summary>
    /// The signing-device registry: each device is a key under the settings section
    /// SignatureDevices (values Description and DllPath); the device in use is that section's
    /// CurrentDevice, "DEFAULT" when none is chosen. A device's driver is a DLL that holds a class
    /// implementing IESignatureDevice, created by path.
    /// </summary>
    public class SignatureDevice : ISignatureDevice
    {
        public const string DefaultDeviceId = "DEFAULT";
        private const string DevicesSection = "SignatureDevices";
        private const string DevicesKeyPath = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\" + DevicesSection;

        public class DeviceInfo
        {
            public string DeviceId { get; set; }
            public string Description { get; set; }
            public string DriverPath { get; set; }
        }

        public string GetCurrentSigningDeviceId()
        {
            return RegFuncs.GetAppSettingsString(DevicesSection, "CurrentDevice", DefaultDeviceId);
        }

        public void SetCurrentSigningDevice(string deviceId)
        {
            RegFuncs.WriteAppSettings(DevicesSection, "CurrentDevice", deviceId);
        }

        public string GetSigningDeviceDllPath(string deviceId)
        {
            return RegFuncs.GetAppSettingsString(DevicesSection + "\\" + deviceId, "DllPath", string.Empty);
        }

        public void SetSignatureDevice(string deviceId, string description, string dllPath)
        {
            RegFuncs.WriteAppSettings(DevicesSection + "\\" + deviceId, "Description", description);
            RegFuncs.WriteAppSettings(DevicesSection + "\\" + deviceId, "DllPath", dllPath);
        }

        public void RemoveSignatureDevice(string deviceId)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DevicesKeyPath, true))
            {
                key?.DeleteSubKeyTree(deviceId, false);
            }
        }

        public DeviceInfo[] GetRegisteredDevices()
        {
            var devices = new List<DeviceInfo>();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DevicesKeyPath))
            {
                foreach (string deviceId in key?.GetSubKeyNames() ?? new string[0])
                {
                    devices.Add(new DeviceInfo
                    {
                        DeviceId = deviceId,
                        Description = RegFuncs.GetAppSettingsString(DevicesSection + "\\" + deviceId, "Description", string.Empty),
                        DriverPath = GetSigningDeviceDllPath(deviceId)
                    });
                }
            }
            return devices.ToArray();
        }

        /// <summary>
        /// Null when the driver can't be loaded or holds no device class.
        /// </summary>
        public IESignatureDevice CreateDeviceInstance(string driverPath)
        {
            try
            {
                Type deviceType = Assembly.LoadFrom(driverPath).GetTypes()
                    .FirstOrDefault(t => !t.IsAbstract && typeof(IESignatureDevice).IsAssignableFrom(t));
                return deviceType == null ? null : (IESignatureDevice)Activator.CreateInstance(deviceType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
