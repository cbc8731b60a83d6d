using System;

namespace Rallato.POAssist
{
    /// <summary>
    /// A provider is the user with its id: two Provider objects read for the same id (the users
    /// cache's and a patient's primary provider) stand for the same provider.
    /// </summary>
    public partial class Provider : IEquatable<Provider>
    {
        public bool Equals(Provider other)
        {
            return !ReferenceEquals(other, null) && string.Equals((ProviderId ?? string.Empty).Trim(), (other.ProviderId ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Provider);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode((ProviderId ?? string.Empty).Trim());
        }

        public static bool operator ==(Provider left, Provider right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Provider left, Provider right)
        {
            return !(left == right);
        }
    }
}
