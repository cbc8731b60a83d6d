using System.Linq;

namespace Automator.Connector
{
    /// <summary>
    /// Container for the Automator.Connector.AssetMetadata returned by an Automator.Connector.IConnector.MetadataReady event and the GUID of the Automator.Connector.IConnector that raised it.
    /// </summary>
    public class ConnectorMetadata : AssetMetadata
    {
        /// <summary>
        /// Creates a new instance of ConnectorMetadata.
        /// </summary>
        /// <param name="connectorGuid">Guid of the Automator.Connector.IConnector that is raising a MetadataReady event.</param>
        /// <param name="assetMetadata">Automator.Connector.AssetMetadata returned by the MetadataReady event.</param>
        public ConnectorMetadata(string connectorGuid, AssetMetadata assetMetadata)
        {
            this.ConnectorGuid = connectorGuid;
            this.Guid = assetMetadata.Guid;
            this.Categories = assetMetadata.Categories;
            this.AcquisitionDate = assetMetadata.AcquisitionDate;
            this.ToothNumbers = assetMetadata.ToothNumbers;
            this.IsAssetViewset = assetMetadata.IsAssetViewset;
            this.AssetGuids = assetMetadata.AssetGuids;
            this.IsDiagnosticAvailable = assetMetadata.IsDiagnosticAvailable;
            this.DiagnosticFormat = assetMetadata.DiagnosticFormat;
        }

        /// <summary>
        /// GUID of the Automator.Connector.IConnector that is raising a MetadataReady event.  This Guid is given to the Automator as part of the Metadata request, and remains constant throughout the lifetime of the IConnector.
        /// </summary>
        public readonly string ConnectorGuid;

        /// <summary>
        /// Test this metadata for equality to another
        /// </summary>
        /// <param name="other">metadata to compare</param>
        /// <returns>true if equal</returns>
        /// <remarks>
        /// GUIDs of asset and connector are equal,
        /// and all of the metadata are equal
        /// </remarks>
        public bool Equals(ConnectorMetadata other)
        {
            if (other.ConnectorGuid != this.ConnectorGuid || other.Guid != this.Guid)
            {
                return false;
            }
            if (other.IsAssetViewset != this.IsAssetViewset || other.IsDiagnosticAvailable != this.IsDiagnosticAvailable)
            {
                return false;
            }
            if (other.DiagnosticFormat != this.DiagnosticFormat)
            {
                return false;
            }
            if (other.AcquisitionDate != this.AcquisitionDate || !other.Categories.SequenceEqual(this.Categories) || !other.ToothNumbers.SequenceEqual(this.ToothNumbers))
            {
                return false;
            }
            if (other.IsAssetViewset && !other.AssetGuids.SequenceEqual(this.AssetGuids))
            {
                return false;
            }
            return true;
        }

    }
}
