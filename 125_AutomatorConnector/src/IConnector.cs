using System;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.Connector
{
    // Provides metadata and representative images (asset previews) for products resulting from 
    // asset/product registration.  This interface provides connectors with an abstraction they can
    // use to provide connectors with product data.
    public interface IConnector
    {
        /// <summary>
        /// Stable identifier for the connector, apart from its display names.
        /// </summary>
        string Guid { get; }
        string ShortName { get; }
        string LongName { get; }
        Bitmap ToolbarIcon { get; }
        /// <summary>
        /// Categories that RequestAcquisition can handle for this connector.
        /// </summary>
        AssetCategory[] AcquisitionCapabilities { get; }
        void SetLicensingInformation(string additionalInfo);

        // A patient must be selected before Metadata or Preview requests can be made
        void SelectPatient(Patient patient);
        void ClearPatient();                // Should delete patient guid on SelectPatient(null) if that behavior is desired

        // Begin making metadata available; don't call before a patient has been selected!
        void RequestMetadata();             // Request metadata to be supplied by the connector via events
        /// <summary>
        /// Cancelling should end with MetadataCancelled rather than MetadataComplete.
        /// </summary>
        void CancelMetadataRequest();       // Gives the connector instructions to stop producing metadata and throwing events
        event EventHandler<AssetMetadata> MetadataReady;
        event EventHandler<Exception> MetadataError;
        event EventHandler MetadataComplete;
        event EventHandler MetadataCancelled;

        // Begin making previews available for the provided guids; don't call before a patient has been selected!
        void RequestPreviews(string[] guids);
        void CancelPreviewsRequest();       // Gives the connector instructions to stop producing previews and throwing events
        event EventHandler<AssetPreview> PreviewReady;
        event EventHandler<Exception> PreviewError;
        event EventHandler PreviewsComplete;
        event EventHandler PreviewsCancelled;

        // Begin making AI diagnostics available for the provided guids; don't call before a patient has been selected!
        void RequestDiagnostics(string[] guids, bool includeAIDiagnostics);
        /// <summary>
        /// Stops the diagnostic stream; the connector should then raise DiagnosticsCancelled.
        /// </summary>
        void CancelDiagnosticsRequest();
        event EventHandler<AssetDiagnostic> DiagnosticReady;
        event EventHandler<Exception> DiagnosticError;
        event EventHandler DiagnosticsComplete;
        event EventHandler DiagnosticsCancelled;

        // Instructs the connector to load the specified asset.  An NCAP connector should respond by
        // importing the asset, perhaps adding stitching lineage to the currently selected patient.
        void RequestAssetLoad(string guid);

        // Instructs the connector to instigate an asset acquisition, the newly geneerated asset
        // will be isssued through the Connector's AcquisitionOccurred event (as immutable assets).
        void RequestAcquisition(AcquisitionRequest request, Patient patient);
        /// <summary>
        /// Carries the guids of assets created by a capture, possibly more than one per capture.
        /// </summary>
        event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        // Instructs the connector to export all relevant guids (and diagnostic information, if configured).
        // An NCAP connector should respond by exporting its currently loaded assets to CaptureReconstruction,
        // passing the provided patient metadata.
        void RequestIntegration(Patient patient);

        // Requests a control for connector-specific settings (licensing, output directories, etc.)
        UserControl GetSettingsControl();
    }
}
