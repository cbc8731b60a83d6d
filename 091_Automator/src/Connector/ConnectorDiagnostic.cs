namespace Automator.Connector
{
    /// <summary>
    /// Container for the AssetDiagnostic returned by the Connector.IConnector.DiagnosticReady event and the GUID of the IConnector that raised it.
    ///</summary>
    public class ConnectorDiagnostic : AssetDiagnostic
    {
        /// <summary>
        /// Creates a new instance of ConnectorDiagnostic.
        /// </summary>
        /// <param name="connectorGuid">Guid of the IConnector which responded to the IConnector.RequestDiagnostics() method.</param>
        /// <param name="assetDiagnostic">AssetDiagnostic returned by the DiagnosticReady event.</param>
        public ConnectorDiagnostic(string connectorGuid, AssetDiagnostic assetDiagnostic)
        {
            this.ConnectorGuid = connectorGuid;
            this.Guid = assetDiagnostic.Guid;
            this.DiagnosticImage = assetDiagnostic.DiagnosticImage;
            this.DiagnosticData = assetDiagnostic.DiagnosticData;
        }

        /// <summary>
        /// GUID of the IConnector that is raising a DiagnosticReady event.  This Guid is given to the Automator as part of the Metadata request, and remains constant throughout the lifetime of the IConnector.
        /// </summary>
        public readonly string ConnectorGuid;
    }
}
