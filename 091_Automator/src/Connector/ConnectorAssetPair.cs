using System.Text;
using System.Security.Cryptography;

namespace Automator.Connector
{
    /// <summary>
    /// Contains the Guids to identify a unique item, the Automator.Connector.IConnector's GUID and an Asset's GUID.
    /// </summary>
    public class ConnectorAssetPair
    {
        private static readonly MD5 Md5 = MD5.Create();

        /// <summary>
        /// Returns the Guid of the IConnector from which the target preview or metadata orginates.
        /// </summary>
        public string ConnectorGuid { get; }

        /// <summary>
        /// Returns the Guid of the Asset which the target preview or metadata represents.
        /// </summary>
        public string AssetGuid { get; }

        public ConnectorAssetPair(string connectorGuid, string assetGuid)
        {
            this.ConnectorGuid = connectorGuid;
            this.AssetGuid = assetGuid;
        }

        /// <summary>
        /// Gets an Empty ConnectorAssetPair.
        /// </summary>
        public static ConnectorAssetPair Empty { get { return new ConnectorAssetPair(string.Empty, string.Empty); } }

        private string _hashKey;

        /// <summary>
        /// Gets Md5 hash of the combined connectorGuid and assetGuid to be used as a unique key.
        /// </summary>
        public string GetHashKey()
        {
            if (string.IsNullOrEmpty(this._hashKey))
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(this.ConnectorGuid + "," + this.AssetGuid);
                byte[] hash = Md5.ComputeHash(inputBytes);
                StringBuilder sb = new StringBuilder(hash.Length * 2);

                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                this._hashKey = sb.ToString();
            }
            return this._hashKey;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (this.GetType() != obj.GetType())
                return false;

            return this == (ConnectorAssetPair)obj;
        }

        public override int GetHashCode()
        {
            if (string.IsNullOrEmpty(this.ConnectorGuid) || string.IsNullOrEmpty(this.AssetGuid))
                return 0;
            else
                return (this.ConnectorGuid + this.AssetGuid).GetHashCode();
        }

        public static bool operator ==(ConnectorAssetPair obj1, ConnectorAssetPair obj2)
        {
            if (ReferenceEquals(obj1, null))
            {
                return ReferenceEquals(obj2, null);
            }

            if (ReferenceEquals(obj2, null))
            {
                return false;
            }

            return (obj1.ConnectorGuid == obj2.ConnectorGuid && obj1.AssetGuid == obj2.AssetGuid);
        }

        public static bool operator !=(ConnectorAssetPair obj1, ConnectorAssetPair obj2)
        {
            return !(obj1 == obj2);
        }
    }
}
