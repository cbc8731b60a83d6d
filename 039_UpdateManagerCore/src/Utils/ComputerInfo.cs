/*
 * Serializable description of one computer's identity, installed version, station type and
 * hardware. Like ComputerExtraInfo, it is compared by ComputerId alone and has a constant hash
 * code.
 */
using System;

namespace UpdateManager.Core.Utils {
    [Serializable]
    public sealed class ComputerInfo : IEquatable<ComputerInfo>
    {
        public string ComputerId { get; set; }

        public string ComputerName { get; set; }

        public string InstalledVersion { get; set; }

        /// <summary>
        /// Case-insensitive substring test: "Main Server" and "SERVER" count as servers,
        /// "Workstation" does not. StationType must be set before this is read.
        /// </summary>
        public bool IsServer => StationType.ToLowerInvariant().Contains("server");

        public DateTime LastUpdatedTime { get; set; }

        public string StationType { get; set; }

        public string OperationSystem { get; set; }

        public bool Is64BitOS { get; set; }

        public string Processor { get; set; }

        public string Ram { get; set; }

        public string NetworkSpeed { get; set; }
        public bool Equals(ComputerInfo other)
        {
            return other != null && ComputerId.Equals(other.ComputerId);
        }

        public override bool Equals(object obj)
        {
            var computerInfo = obj as ComputerInfo;
            return computerInfo != null && Equals(computerInfo);
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
