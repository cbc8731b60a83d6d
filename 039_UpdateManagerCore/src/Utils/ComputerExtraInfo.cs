/*
 * Serializable record of a computer's id, its OS, its server name and the id of the computer that
 * sent it, compared by ComputerId alone.
 */
using System;

namespace UpdateManager.Core.Utils {
    [Serializable]
    public sealed class ComputerExtraInfo : IEquatable<ComputerExtraInfo> {
        public ComputerExtraInfo() { }
        public ComputerExtraInfo(string serverName, string fromComputerId)
        {
            // Only this constructor sets ComputerId and OperatingSystem to empty strings; the
            // parameterless one leaves them null.
            ComputerId = string.Empty;
            OperatingSystem = string.Empty;
            ServerName = serverName;
            FromComputerId = fromComputerId;
        }  

        public string ComputerId { get; set; }

        public string FromComputerId { get; set; }

        public string OperatingSystem { get; set; }

        public string ServerName { get; set; }

        public bool Equals(ComputerExtraInfo other)
        {
            // string.Equals compares ordinally, so ids that differ only in case are unequal.
            return other != null && ComputerId.Equals(other.ComputerId);
        }

        public override bool Equals(object obj)
        {
            var computerInfo = obj as ComputerExtraInfo;
            return computerInfo != null && Equals(computerInfo);
        }

        public override int GetHashCode()
        {
            // A constant hash agrees with the ComputerId equality but puts every instance in the
            // same hash bucket.
            return 0;
        }
    }
}
