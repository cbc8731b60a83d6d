using System;

namespace Brivino.Pos.Entities
{
    /// <summary>
    ///     Contains the serial number ecr id pair for a pin pad.
    /// </summary>
    public class SerialNumberEcrIdPair : IEquatable<SerialNumberEcrIdPair>
    {
        /// <summary>
        ///     Gets or sets the serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        ///     Gets or sets the ecr id.
        /// </summary>
        public string EcrId { get; set; }

        public bool Equals(SerialNumberEcrIdPair other)
        {
            // Equal only when both values match with ordinal string equality; a null other is
            // unequal.
            return other != null && this.SerialNumber == other.SerialNumber && this.EcrId == other.EcrId;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SerialNumberEcrIdPair);
        }

        public override int GetHashCode()
        {
            // Null parts hash as 0; 397 spreads SerialNumber bits before the XOR so swapped values
            // hash differently.
            return ((this.SerialNumber != null ? this.SerialNumber.GetHashCode() : 0)*397) ^
                   (this.EcrId != null ? this.EcrId.GetHashCode() : 0);
        }
    }
}
