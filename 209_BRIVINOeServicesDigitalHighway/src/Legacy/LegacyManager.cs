using System;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Legacy
{
    /// <summary>
    /// Sends a command marked [Legacy] for an architecture this process is not to the legacy
    /// 32-bit broker that subscribes below this one (LegacyLauncher's ID).
    /// </summary>
    public class LegacyManager
    {
        private const string LegacyBrokerId = "legacy_32_bit_Application";

        public bool LegacySupportNeeded(IBroker broker, CommandRequest commandRequest)
        {
            if (broker.Id == LegacyBrokerId) return false;
            var attribute = (LegacyAttribute)Attribute.GetCustomAttribute(commandRequest.Command.GetType(), typeof(LegacyAttribute));
            if (attribute == null) return false;
            return (attribute.RequiredSupport == ArchitectureType.X86 && Environment.Is64BitProcess)
                || (attribute.RequiredSupport == ArchitectureType.X64 && !Environment.Is64BitProcess);
        }

        public string ExecuteWithLegacySupport(IBroker broker, CommandRequest commandRequest)
        {
            commandRequest.TargetBrokerAddress = broker.Address + "." + LegacyBrokerId;
            return broker.ExecuteCommand(Serialization.XmlSerialize(commandRequest));
        }
    }
}
