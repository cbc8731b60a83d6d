using BitFactory.Logging;
using Automator.Pelnero;

namespace Automator.Connector
{
    /// <summary>
    /// Container for the AcquisitionMetadata returned by an Automator.Connector.IConnector.AcquisitionReady event and the GUID of the IConnector that raised it.
    /// </summary>
    public class ConnectorAcquisition : AcquisitionMetadata
    {
        /// <summary>
        /// Creates a new instance of ConnectorAcquisition.
        /// </summary>
        /// <param name="connectorGuid">GUID of the IConnector that is raising an AcquisitionOccurred Event.</param>
        /// <param name="acquisitionMetadata">AcquisitionMetadata reported by the event.</param>
        public ConnectorAcquisition(string connectorGuid, AcquisitionMetadata acquisitionMetadata)
        {
            this.ConnectorGuid = connectorGuid;
            this.AcquisitionGuid = acquisitionMetadata.AcquisitionGuid;
            this.AssetGuids = acquisitionMetadata.AssetGuids;
        }

        /// <summary>
        /// GUID of the IConnector that is raising an AcquisitionOccurred event.  This Guid is given to the Automator as part of the Metadata request, and remains constant throughout the lifetime of the IConnector.
        /// </summary>
        public readonly string ConnectorGuid;
    }
}
