namespace Automator.Connector
{
    /// <summary>
    /// Container for the Automator.Connector.AssetPreview returned by an Automator.Connector.IConnector.PreviewReady event and the Guid of the Automator.Connector.IConnector that raised it.
    /// </summary>
    public class ConnectorPreview : AssetPreview
    {
        /// <summary>
        /// Creates a new instance of ConnectorPreview.
        /// </summary>
        /// <param name="connectorGuid">Guid of the Automator.Connector.IConnector that is raising a PreviewReady event.</param>
        /// <param name="assetPreview">Automator.Connector.AssetPreview returned by the PreviewReady event.</param>
        public ConnectorPreview(string connectorGuid, AssetPreview assetPreview)
        {
            this.ConnectorGuid = connectorGuid;
            this.Guid = assetPreview.Guid;
            this.PreviewImage = assetPreview.PreviewImage;
            this.AssetRects = assetPreview.AssetRects;
            this.ViewsetSize = assetPreview.ViewsetSize;
        }

        /// <summary>
        /// Guid of the Automator.Connector.IConnector that is raising a PreviewReady event.  This Guid is given to the Automator as part of the Metadata request, and remains constant throughout the lifetime of the IConnector.
        /// </summary>
        public readonly string ConnectorGuid;

    }
}
