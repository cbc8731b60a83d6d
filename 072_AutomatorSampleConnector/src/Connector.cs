/*
 * Bridges the host's IConnector contract to the Sample Imaging application's static SampleAPI.
 * Patient, asset-load, acquisition and integration calls run synchronously and turn a false result
 * into an exception. Metadata, preview and diagnostic requests each run on their own
 * BackgroundWorker. Each worker's DoWork queries SampleAPI item by item and reports every result
 * or per-item exception through ReportProgress, whose handler raises the matching Ready or Error
 * event; RunWorkerCompleted then raises Error for a failure that escaped DoWork, followed by
 * exactly one of Cancelled or Complete. Acquisitions raised by SampleAPI are forwarded as
 * AcquisitionOccurred, and all logging goes through the shared static Logger configured on
 * construction.
 */
namespace Automator.SampleConnector
{
    using BitFactory.Logging;
    using Automator.Connector;
    using Properties;
    using Sample_Imaging_Application;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Utility;

    /// <summary>
    /// The connector.
    /// </summary>
    public class Connector : IConnector
    {
        /// <summary>
        /// Each worker handles one kind of request at a time. The Request methods refuse to start
        /// one that is busy, and cancellation is cooperative: the DoWork loop observes it only
        /// between items, not in the middle of a SampleAPI query.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// Receives the string[] of asset guids passed to RequestPreviews as its DoWork argument.
        /// </summary>
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// Same pattern for diagnostics; its argument is the guid array from RequestDiagnostics.
        /// </summary>
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="Connector"/> class.
        /// </summary>
        public Connector()
        {
            // Handlers are attached once here. ProgressChanged and RunWorkerCompleted run on the
            // synchronization context current when RunWorkerAsync is called, so with a UI-thread
            // caller the public events fire on that thread.
            _metadataWorker.DoWork += _metadataWorker_DoWork;
            _metadataWorker.ProgressChanged += _metadataWorker_ProgressChanged;
            _metadataWorker.RunWorkerCompleted += _metadataWorker_RunWorkerCompleted;

            _previewWorker.DoWork += _previewWorker_DoWork;
            _previewWorker.ProgressChanged += _previewWorker_ProgressChanged;
            _previewWorker.RunWorkerCompleted += _previewWorker_RunWorkerCompleted;

            _diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
            _diagnosticWorker.ProgressChanged += _diagnosticWorker_ProgressChanged;
            _diagnosticWorker.RunWorkerCompleted += _diagnosticWorker_RunWorkerCompleted;

            // SampleAPI's event is static, so this subscription keeps the instance reachable, and
            // each Connector created adds another forward of every acquisition.
            SampleAPI.AcquisitionOccurred += SampleAPI_AcquisitionOccurred;

            ConfigureLogging();
        }

        /// <summary>
        /// Registers the trace and rolling file loggers only when EnableLogging is set, writes
        /// identifying lines, then deletes old log files. Because Logger is static, the FindLogger
        /// checks keep a second Connector from registering duplicate loggers. With logging disabled
        /// this method adds no logger, so the info lines below reach none that it added.
        /// </summary>
        private void ConfigureLogging()
        {
            var userAppDataDirectory = IniSettingsUtility.UserAppDataPath;

            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger(nameof(TraceLogger)) == null)
                {
                    Logger.AddLogger(nameof(TraceLogger), new TraceLogger());
                }

                if (Logger.FindLogger(nameof(RollingFileLogger)) == null)
                {
                    // The doubled braces escape interpolation, so the literal text
                    // {timestamp:yyyy_MM_dd} reaches the date roll-over strategy as part of the
                    // file name pattern.
                    Logger.AddLogger(
                        nameof(RollingFileLogger),
                        new RollingFileLogger(
                            new RollingFileLogger.RollOverDateStrategy(
                                Path.Combine(
                                    userAppDataDirectory,
                                    $"Sample_Connector_{{timestamp:yyyy_MM_dd}}.txt"))));
                }
            }

            Logger.Application = "Sample Connector";

            // Log at the start of the log file all the info we can to identify the log file
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // clean up old logs (> 30 days) in connector folder
            try
            {
                // Age is measured from creation time: a file created 31 days ago gives TotalDays
                // of about 31, which is at least 30, so it is deleted, while one created 29.9 days
                // ago stays. The pattern matches the rolling file names above in the same
                // directory, and this cleanup runs even when logging is disabled.
                foreach (var logfilePath in Directory.GetFiles(userAppDataDirectory, "Sample_Connector_*.txt")
                    .Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    File.Delete(logfilePath);
                }
            }
            catch (Exception loglogEx)
            {
                // A failure while listing or deleting, such as a locked file, is logged and stops
                // the remaining deletions but never fails construction.
                Logger.LogError(loglogEx);
            }
        }

        /// <summary>
        /// Maps a SampleAPI acquisition to host metadata. The file name becomes AcquisitionGuid
        /// only when it parses as a GUID, and it is then re-emitted in lowercase hyphenated form.
        /// Otherwise TryParse leaves Guid.Empty and AcquisitionGuid is null; for example a name
        /// like "scan01.bmp" gives null. The acquired asset's guid is the single entry of
        /// AssetGuids.
        /// </summary>
        private void SampleAPI_AcquisitionOccurred(object sender, SampleAcquisition e)
        {
            System.Guid.TryParse(e.Filename, out var acquisitionGuid);

            AcquisitionOccurred?.Invoke(this, new AcquisitionMetadata
            {
                AcquisitionGuid = acquisitionGuid == System.Guid.Empty ? null : acquisitionGuid.ToString(),
                AssetGuids = new[] {e.Guid}
            });
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Guid => "a4d6b641-d330-4cc3-b280-15431dc2ce87";

        /// <summary>
        /// Gets the short name.
        /// </summary>
        public string ShortName => "Sample";

        /// <summary>
        /// Gets the long name.
        /// </summary>
        public string LongName => "Sample Imaging";

        /// <summary>
        /// Gets the toolbar icon.
        /// </summary>
        public Bitmap ToolbarIcon => Resources.SampleIcon;

        /// <summary>
        /// Gets the capabilities.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[]
        {
            AssetCategory.IntraoralXray,
            AssetCategory.ExtraoralXray,
            AssetCategory.ThreeDeeModel,
            AssetCategory.ThreeDeeVolume,
        };

        /// <summary>
        /// Sets the licensing information.
        /// </summary>
        /// <param name="additionalInfo">The additional info from the license key.</param>
        public void SetLicensingInformation(string additionalInfo)
        {
        }

        /// <summary>
        /// Selects the patient.
        /// </summary>
        /// <param name="patient">The patient.</param>
        public void SelectPatient(Patient patient)
        {
            // Selection does the full find-or-add, select and update sequence, so it can throw
            // from any of those steps.
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");

            SelectAndUpdateSamplePatient(patient);
        }

        /// <summary>
        /// Clears the patient.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");

            SampleAPI.ClearPatient();
        }

        /// <summary>
        /// Requests the metadata.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            // Starting a busy BackgroundWorker would throw InvalidOperationException; checking
            // first lets the connector log the case and throw its own message instead.
            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            _metadataWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancels the metadata request.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");

            // CancellationPending stays true from CancelAsync until the worker is started again. A
            // second cancel therefore throws here, even after the run has finished. CancelAsync on
            // a worker that is not running just sets the flag.
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            // DoWork sees the flag only before its next asset, so an asset already being queried
            // still completes and may still raise MetadataReady.
            _metadataWorker.CancelAsync();
        }

        /// <summary>
        /// Occurs when metadata is ready.
        /// </summary>
        public event EventHandler<AssetMetadata> MetadataReady;

        /// <summary>
        /// Occurs when metadata gathering has an error.
        /// </summary>
        public event EventHandler<Exception> MetadataError;

        /// <summary>
        /// Occurs when metadata gathering is complete.
        /// </summary>
        public event EventHandler MetadataComplete;

        /// <summary>
        /// Occurs when metadata gathering is cancelled.
        /// </summary>
        public event EventHandler MetadataCancelled;

        /// <summary>
        /// Requests the previews.
        /// </summary>
        /// <param name="guids">The guids.</param>
        public void RequestPreviews(string[] guids)
        {
            // guids must be non-null because Length is read here. The same array instance is then
            // handed to the worker thread.
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning("Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            _previewWorker.RunWorkerAsync(guids);
        }

        /// <summary>
        /// Cancels the previews request.
        /// </summary>
        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");

            if (_previewWorker.CancellationPending)
            {
                Logger.LogWarning("Preview worker cancellation pending.");
                throw new Exception("Preview cancellation is already pending.");
            }

            // As with metadata, only previews not yet started are skipped, and the pending flag
            // makes a repeat cancel throw.
            _previewWorker.CancelAsync();
        }

        /// <summary>
        /// Occurs when preview is ready.
        /// </summary>
        public event EventHandler<AssetPreview> PreviewReady;

        /// <summary>
        /// Occurs when preview gathering has an error.
        /// </summary>
        public event EventHandler<Exception> PreviewError;

        /// <summary>
        /// Occurs when preview gathering is complete.
        /// </summary>
        public event EventHandler PreviewsComplete;

        /// <summary>
        /// Occurs when preview gathering is cancelled.
        /// </summary>
        public event EventHandler PreviewsCancelled;

        /// <summary>
        /// Requests the diagnostics.
        /// </summary>
        /// <param name="guids">The guids.</param>
        /// <param name="includeAIDiagnostics"><c>true</c> to include AI diagnostics, false if not.</param>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

            if (_diagnosticWorker.IsBusy)
            {
                Logger.LogWarning("Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _diagnosticWorker.RunWorkerAsync(guids);
        }

        /// <summary>
        /// Cancels the diagnostics request.
        /// </summary>
        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");

            if (_diagnosticWorker.CancellationPending)
            {
                Logger.LogWarning("Diagnostic worker cancellation pending.");
                throw new Exception("Diagnostic cancellation is already pending.");
            }

            // Cancellation is observed between assets, as with the other two workers.
            _diagnosticWorker.CancelAsync();
        }

        /// <summary>
        /// Occurs when diagnostic is ready.
        /// </summary>
        public event EventHandler<AssetDiagnostic> DiagnosticReady;

        /// <summary>
        /// Occurs when diagnostic gathering has an error.
        /// </summary>
        public event EventHandler<Exception> DiagnosticError;

        /// <summary>
        /// Occurs when diagnostic gathering is complete.
        /// </summary>
        public event EventHandler DiagnosticsComplete;

        /// <summary>
        /// Occurs when diagnostic gathering is cancelled.
        /// </summary>
        public event EventHandler DiagnosticsCancelled;

        /// <summary>
        /// Requests the asset load.
        /// </summary>
        /// <param name="guid">The guid.</param>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

            // Runs synchronously on the caller's thread; a false result becomes an exception so
            // the host sees the failure.
            var isSuccessful = SampleAPI.LoadSampleAsset(guid);

            Logger.LogInfo($"SampleAPI.LoadSampleAsset returned {isSuccessful}");

            if (!isSuccessful)
            {
                throw new Exception("Asset could not be loaded in Sample Imaging.");
            }
        }

        /// <summary>
        /// Requests the acquisition.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="patient">The patient.</param>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

            // The patient is found or added, selected and updated first. If any of that fails, its
            // exception propagates and no acquisition is requested.
            SelectAndUpdateSamplePatient(patient);

            // The category is passed as its enum member name, e.g. AssetCategory.IntraoralXray
            // becomes "IntraoralXray".
            var isSuccessful = SampleAPI.RequestAcquisition(request.Guid, request.AcquisitionPreset, request.Category.ToString(), request.ToothNumbers);

            Logger.LogInfo($"SampleAPI.RequestAcquisition returned {isSuccessful}");

            if (!isSuccessful)
            {
                throw new Exception("Acquisition could not be started in Sample Imaging.");
            }
        }

        /// <summary>
        /// Occurs when acquisition occurs.
        /// </summary>
        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Requests the integration.
        /// </summary>
        /// <param name="patient">The patient.</param>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

            // As with acquisition, integration is requested only after the patient is selected and
            // updated in Sample Imaging.
            SelectAndUpdateSamplePatient(patient);

            var isSuccessful = SampleAPI.RequestIntegration();

            Logger.LogInfo($"SampleAPI.RequestIntegration returned {isSuccessful}");

            if (!isSuccessful)
            {
                throw new Exception("Patient could not be integrated in Sample Imaging.");
            }
        }

        /// <summary>
        /// Gets the setting control.
        /// </summary>
        /// <returns></returns>
        public UserControl GetSettingsControl()
        {
            // A new control is built on every call; this class keeps no reference to it.
            return new SettingsControl();
        }

        /// <summary>
        /// Runs on a thread-pool thread. A null id list throws out of DoWork, which
        /// BackgroundWorker delivers as RunWorkerCompleted's Error, so the host gets MetadataError
        /// followed by MetadataComplete. Failures for a single asset are instead caught inside the
        /// loop and reported as progress, so the remaining assets continue.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Generally you would get the list of assets from Sample in Sample Imaging, and then query individual assets.
            var assetIds = SampleAPI.QueryAssetIds();

            if (assetIds == null)
            {
                Logger.LogWarning("SampleAPI.QueryAssetIds returned null.");
                throw new Exception("Error querying assets in Sample Imaging.");
            }

            foreach (var assetId in assetIds)
            {
                // Checked before each asset, so cancelling skips every asset not yet started.
                if (_metadataWorker.CancellationPending) break;

                try
                {
                    var sampleAsset = SampleAPI.QueryAsset(assetId);
                    // A null asset is turned into an exception so it follows the same per-asset
                    // error path as a failed query. Enum.Parse below does the same for a Category
                    // string that is null or not a member name; a numeric string is accepted.
                    if (sampleAsset == null)
                    {
                        Logger.LogWarning($"Null SampleAsset returned for id: {assetId}");
                        throw new Exception("Error querying asset in Sample Imaging.");
                    }

                    // You would want to check the validity of the enum parsing here.
                    // If this is e.g. not supplied you may wish to use Category.DICOM,
                    // with the user being able to change it afterwards.
                    var metadata = new AssetMetadata
                    {
                        Guid = sampleAsset.InternalId,
                        Categories = new[] { (AssetCategory)Enum.Parse(typeof(AssetCategory), sampleAsset.Category) },
                        AcquisitionDate = sampleAsset.AcquisitionDate,
                        ToothNumbers = sampleAsset.ToothNumbers,
                        IsAssetViewset = sampleAsset.IsAssetViewset,
                        AssetGuids = sampleAsset.ViewsetAssetIds,
                        IsDiagnosticAvailable = !sampleAsset.IsAssetViewset,
                        DiagnosticFormat = sampleAsset.IsAssetViewset ? DataFormat.None : DataFormat.Bitmap
                    };

                    // Viewsets get no diagnostics by default, but models and volumes overwrite
                    // both diagnostic fields from settings regardless of IsAssetViewset. For a
                    // model, diagnostics on with data on gives Ply, diagnostics on with data off
                    // gives Bitmap, and diagnostics off gives None. Only the first category is
                    // checked.
                    if (metadata.Categories[0] == AssetCategory.ThreeDeeModel)
                    {
                        if (!ConnectorSettings.IncludeSampleModels)
                        {
                            // continue skips ReportProgress, so an excluded model produces neither
                            // a Ready nor an Error event.
                            continue;
                        }

                        metadata.IsDiagnosticAvailable = ConnectorSettings.IncludeSampleModelDiagnostics;
                        metadata.DiagnosticFormat = ConnectorSettings.IncludeSampleModelDiagnostics ? (ConnectorSettings.IncludeSampleModelDiagnosticData ? DataFormat.Ply : DataFormat.Bitmap) : DataFormat.None;
                    }

                    if (metadata.Categories[0] == AssetCategory.ThreeDeeVolume)
                    {
                        if (!ConnectorSettings.IncludeSampleVolumes)
                        {
                            // Excluded volumes are dropped silently in the same way.
                            continue;
                        }

                        metadata.IsDiagnosticAvailable = ConnectorSettings.IncludeSampleVolumeDiagnostics;
                        // Volumes only ever get Bitmap diagnostics or none; the model data setting
                        // does not apply to them.
                        metadata.DiagnosticFormat = ConnectorSettings.IncludeSampleVolumeDiagnostics ? DataFormat.Bitmap : DataFormat.None;
                    }

                    // ReportProgress marshals the object to _metadataWorker_ProgressChanged; the
                    // percentage passed is always 0.
                    _metadataWorker.ReportProgress(0, (object)metadata);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving sample asset: {assetId}");
                    // The exception object itself is reported as progress, and ProgressChanged
                    // tells it apart from metadata by its type.
                    _metadataWorker.ReportProgress(0, (object)ex);
                }
            }

            // Setting e.Cancel makes RunWorkerCompleted report Cancelled, even if the cancel
            // arrived after the last asset. For example, with three ids and a cancel during the
            // first, that asset is still reported, the loop breaks before the second, and
            // MetadataCancelled fires instead of MetadataComplete.
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Any UserState that is not an Exception is cast to AssetMetadata. This holds because
        /// DoWork reports only those two types.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception)
            {
                Logger.LogError(exception);
                MetadataError?.Invoke(this, exception);
            }
            else
            {
                Logger.LogInfo("MetadataReady.");
                MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
            }
        }

        /// <summary>
        /// An error from DoWork is raised before the completion event. A run that threw is never
        /// marked cancelled, so an error is always followed by MetadataComplete.
        /// </summary>
        private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                MetadataError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("MetadataCancelled.");
                MetadataCancelled?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("MetadataComplete.");
                MetadataComplete?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same loop as the metadata worker, driven by the caller's guids. An empty array reports
        /// nothing and goes straight to PreviewsComplete.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var guids = (string[])e.Argument;

            foreach (var guid in guids)
            {
                if (_previewWorker.CancellationPending) break;

                try
                {
                    var preview = SampleAPI.QueryPreview(guid);
                    if (preview == null)
                    {
                        Logger.LogWarning($"Null sample preview returned for id: {guid}");
                        throw new Exception("Error querying preview in Sample Imaging.");
                    }

                    // The image handed to the host is the result of BitmapUtility.CopyBitmap, not
                    // the object SampleAPI returned; the rects and viewset size are passed through
                    // as received.
                    var assetPreview = new AssetPreview
                    {
                        Guid = guid,
                        PreviewImage = BitmapUtility.CopyBitmap(preview.PreviewImage),
                        AssetRects = preview.AssetRects,
                        ViewsetSize = preview.ViewsetSize
                    };

                    _previewWorker.ReportProgress(0, (object)assetPreview);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving sample preview: {guid}");
                    _previewWorker.ReportProgress(0, (object)ex);
                }
            }

            // A cancel seen after the loop still marks the run as cancelled.
            if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The cast relies on DoWork reporting only AssetPreview or Exception objects.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception)
            {
                Logger.LogError(exception);
                PreviewError?.Invoke(this, exception);
            }
            else
            {
                Logger.LogInfo("PreviewReady.");
                PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
            }
        }

        /// <summary>
        /// Any error is raised first, then exactly one of PreviewsCancelled or PreviewsComplete.
        /// </summary>
        private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                PreviewError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("PreviewsCancelled.");
                PreviewsCancelled?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("PreviewsComplete.");
                PreviewsComplete?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Both the bitmap and the data are queried for every guid, and the asset fails only when
        /// both are null, so a result may carry just an image or just data. A throw from either
        /// query lands in the catch as an error for that guid.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var guids = (string[])e.Argument;

            foreach (var guid in guids)
            {
                if (_diagnosticWorker.CancellationPending) break;

                try
                {
                    var diagnosticBitmap = SampleAPI.QueryDiagnostic(guid);
                    var diagnosticData = SampleAPI.QueryDiagnosticData(guid);

                    if (diagnosticData == null && diagnosticBitmap == null)
                    {
                        Logger.LogWarning($"Null diagnostics returned for id: {guid}");
                        throw new Exception("Error querying diagnostic in Sample Imaging.");
                    }

                    // DiagnosticImage stays null when no bitmap came back, so CopyBitmap is never
                    // called with null.
                    var diagnostic = new AssetDiagnostic
                    {
                        Guid = guid,
                        DiagnosticImage = diagnosticBitmap == null ? null : BitmapUtility.CopyBitmap(diagnosticBitmap),
                        DiagnosticData = diagnosticData
                    };

                    _diagnosticWorker.ReportProgress(0, (object)diagnostic);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving sample diagnostic: {guid}");
                    _diagnosticWorker.ReportProgress(0, (object)ex);
                }
            }

            // As with the other workers, a late cancel still reports DiagnosticsCancelled.
            if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The cast to AssetDiagnostic relies on DoWork reporting only diagnostics or exceptions.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception)
            {
                Logger.LogError(exception);
                DiagnosticError?.Invoke(this, exception);
            }
            else
            {
                Logger.LogInfo("DiagnosticReady");
                DiagnosticReady?.Invoke(this, (AssetDiagnostic) e.UserState);
            }
        }

        /// <summary>
        /// Any error is raised first, then exactly one of DiagnosticsCancelled or
        /// DiagnosticsComplete.
        /// </summary>
        private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                DiagnosticError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("DiagnosticsCancelled.");
                DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("DiagnosticsComplete.");
                DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Looks the patient up by the host's guid. If Sample Imaging has no match, a new record is
        /// built with that guid as ExternalId, added, then selected by the internal id that
        /// AddPatient returns. Otherwise the existing record is selected first, then overwritten
        /// from the host patient and saved. Any false return throws and skips the remaining steps.
        /// </summary>
        private void SelectAndUpdateSamplePatient(Patient patient)
        {
            var samplePatient = SampleAPI.QueryPatient(patient.Guid);

            bool isSuccessful;

            if (samplePatient == null)
            {
                Logger.LogInfo("SampleAPI.QueryPatient returned null.");

                samplePatient = new SamplePatient
                {
                    ExternalId = patient.Guid,
                    FirstName = patient.FirstName,
                    LastName = patient.LastName,
                    MiddleInitial = patient.MiddleInitial,
                    PreferredName = patient.PreferredName,
                    DateOfBirth = patient.DateOfBirth,
                    Dentition = string.Empty
                };

                if (patient.Dentition != null)
                {
                    // Encodes dentition as one character per state, in order: 'P' for Permanent
                    // and 'p' for any other state, so [Permanent, other, Permanent] gives "PpP". A
                    // null list leaves the empty string set above.
                    samplePatient.Dentition = patient.Dentition.Aggregate(string.Empty,
                        (current, dentitionState) =>
                            current + (dentitionState == DentitionState.Permanent ? 'P' : 'p'));
                }

                isSuccessful = SampleAPI.AddPatient(samplePatient, out var internalId);

                Logger.LogInfo($"SampleAPI.AddPatient returned {isSuccessful}");

                if (!isSuccessful)
                {
                    throw new Exception("Patient could not be added to Sample Imaging.");
                }

                isSuccessful = SampleAPI.SelectPatient(internalId);

                Logger.LogInfo($"SampleAPI.SelectPatient returned {isSuccessful}");

                if (!isSuccessful)
                {
                    throw new Exception("Patient could not be selected in Sample Imaging.");
                }
            }
            else
            {
                // In this branch selection happens before the update, so a failed update leaves
                // the patient selected with its old data.
                isSuccessful = SampleAPI.SelectPatient(samplePatient.InternalId);

                Logger.LogInfo($"SampleAPI.SelectPatient returned {isSuccessful}");

                if (!isSuccessful)
                {
                    throw new Exception("Patient could not be selected in Sample Imaging.");
                }

                samplePatient.ExternalId = patient.Guid;
                samplePatient.FirstName = patient.FirstName;
                samplePatient.LastName = patient.LastName;
                samplePatient.MiddleInitial = patient.MiddleInitial;
                samplePatient.PreferredName = patient.PreferredName;
                samplePatient.DateOfBirth = patient.DateOfBirth;

                // Same encoding as the add branch; here a null list replaces any stored dentition
                // with an empty string.
                samplePatient.Dentition = patient.Dentition != null
                    ? patient.Dentition.Aggregate(string.Empty,
                        (current, dentitionState) =>
                            current + (dentitionState == DentitionState.Permanent ? 'P' : 'p'))
                    : string.Empty;

                isSuccessful = SampleAPI.UpdatePatient(samplePatient);

                Logger.LogInfo($"SampleAPI.UpdatePatient returned {isSuccessful}");

                if (!isSuccessful)
                {
                    throw new Exception("Patient could not be updated in Sample Imaging.");
                }
            }
        }

        /// <summary>
        /// Static, so every Connector instance shares one set of loggers, including those added in
        /// ConfigureLogging.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();
    }
}
