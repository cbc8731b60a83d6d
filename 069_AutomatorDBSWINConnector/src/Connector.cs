/*
 * Connects the Automator host to DBSWIN by driving the VDDS file exchange in VDDSLink. Metadata,
 * preview and diagnostic requests each run on their own BackgroundWorker. Each worker gets a
 * WorkerArgs snapshot, calls VDDSLink under _locker because every call rewrites the same
 * DBSWIN.INI in the temp folder, and passes each item or per-item exception through
 * ReportProgress. The progress and completion handlers turn these into the Ready, Error, Complete
 * and Cancelled events. Asset load, acquisition and integration only register a patient with
 * DBSWIN. Metadata, previews and asset load all use the patient stored by SelectPatient.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using BitFactory.Logging;
using Automator.Connector;
using Automator.DBSWINConnector.VDDSLink;
using Automator.Utility;

namespace Automator.DBSWINConnector
{
    public class Connector : IConnector
    {
        /// <summary>
        /// Payload for RunWorkerAsync. Copying _patient here means a later SelectPatient or
        /// ClearPatient does not change the patient that a running worker uses.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        /// <summary>
        /// Static, so every Connector instance shares it, which is why ConfigureLogging checks for
        /// existing loggers before adding any. VDDSLink also logs through it.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// Set by SelectPatient and cleared by ClearPatient. While it is null, the metadata and
        /// preview workers fail on args.Patient.Guid, and that failure reaches the host through
        /// their Error event.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// Serializes every VDDSLink call that writes or reads the exchange file. Without it, the
        /// three workers and the calls made on the host's thread would overwrite each other's INI
        /// sections and READY flags.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// There is one worker per request kind. Progress reporting is enabled because every result
        /// travels through ReportProgress, and cancellation is enabled because the Cancel methods
        /// call CancelAsync.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };




        public Connector()
        {
            _metadataWorker.DoWork += _metadataWorker_DoWork;
            _metadataWorker.ProgressChanged += _metadataWorker_ProgressChanged;
            _metadataWorker.RunWorkerCompleted += _metadataWorker_RunWorkerCompleted;

            _previewWorker.DoWork += _previewWorker_DoWork;
            _previewWorker.ProgressChanged += _previewWorker_ProgressChanged;
            _previewWorker.RunWorkerCompleted += _previewWorker_RunWorkerCompleted;

            _diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
            _diagnosticWorker.ProgressChanged += _diagnosticWorker_ProgressChanged;
            _diagnosticWorker.RunWorkerCompleted += _diagnosticWorker_RunWorkerCompleted;

            // Runs on every construction. The FindLogger checks stop a second instance from adding
            // duplicate sinks, but the startup lines and the old-file cleanup run again each time.
            ConfigureLogging();
        }

        /// <summary>
        /// Adds the trace and rolling-file sinks only when the INI setting EnableLogging is true,
        /// which defaults to false. It then writes the version lines and deletes this connector's
        /// log files whose creation time is 30 or more days old.
        /// </summary>
        private void ConfigureLogging()
        {
            var logfileFolder = IniSettingsUtility.UserAppDataPath;

            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // Writes into the user app-data folder with the DBSWIN_Connector_ prefix,
                    // which is the pattern the cleanup below matches.
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(System.IO.Path.Combine(logfileFolder, "DBSWIN_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "DBSWIN Connector";
            Logger.LogInfo("Assembly load. Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // Cleanup failures, such as a file in use or a missing folder, are logged and
            // swallowed, so they never abort construction.
            try
            {
                // Clear old log files
                foreach (var logfilePath in Directory.GetFiles(logfileFolder, "DBSWIN_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    // Example: a file created 31 days ago gives TotalDays 31 >= 30 and is removed,
                    // while one created 29.5 days ago stays.
                    File.Delete(logfilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }




        #region IConnector implementation

        public string Guid => "c2295307-ac46-43a1-9b45-b84a9d5bb127";
        public string ShortName => "DBSWIN";
        public string LongName => "Air Techniques DBSWIN";
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.Radiograph, AssetCategory.CameraPhoto };

        public System.Drawing.Bitmap ToolbarIcon => Properties.Resources.Logo;

        #region Licensing

        public void SetLicensingInformation(string additionalInfo)
        {
            // No licensing concerns
        }

        #endregion



        #region Patient lifecycle

        /// <summary>
        /// Stores the patient and removes leftovers of the previous one: every .bmp file in the
        /// temp folder and the exchange file. The next VDDS call therefore starts from a fresh INI.
        /// Exceptions from File.Delete, such as a file in use, propagate to the caller.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");
            _patient = patient;

            foreach (var bmpFile in Directory.GetFiles(System.IO.Path.GetTempPath(), "*.bmp"))
            {
                File.Delete(bmpFile);
            }

            // The exchange file is deleted under the lock so that a worker in the middle of a
            // request does not lose it between writing its inputs and polling READY.
            lock (_locker)
            {
                File.Delete(VDDSLink.VDDSLink.VddsFile);
            }
        }

        /// <summary>
        /// Only drops the reference. Temp files and any running worker are left untouched.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
        }

        #endregion



        #region Metadata

        /// <summary>
        /// Starts the metadata worker for the stored patient. Guids is an empty array because that
        /// worker lists every image of the patient itself. Throws while a previous metadata request
        /// is still running.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            _metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[] { } });
        }

        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");

            // CancellationPending stays true from CancelAsync until the next RunWorkerAsync resets
            // it. A second cancel before a new request therefore throws here, even if the worker
            // has already finished.
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            _metadataWorker.CancelAsync();
        }

        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;



        #endregion



        #region Preview

        /// <summary>
        /// Each guid is looked up in a fresh thumbnail listing made by the worker, so the guids are
        /// expected to be ids that MetadataReady reported. Throws while a preview request is
        /// running.
        /// </summary>
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning("Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            _previewWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = guids });
        }

        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");

            if (_previewWorker.CancellationPending)
            {
                Logger.LogWarning("Preview worker cancellation pending.");
                throw new Exception("Preview cancellation is already pending.");
            }

            _previewWorker.CancelAsync();
        }

        public event EventHandler<AssetPreview> PreviewReady;
        public event EventHandler<Exception> PreviewError;
        public event EventHandler PreviewsComplete;
        public event EventHandler PreviewsCancelled;



        #endregion



        #region Diagnostic

        /// <summary>
        /// The diagnostic worker exports the guids one at a time. Throws while a diagnostic request
        /// is running.
        /// </summary>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

            if (_diagnosticWorker.IsBusy)
            {
                Logger.LogWarning("Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _diagnosticWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = guids });
        }

        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");

            if (_diagnosticWorker.CancellationPending)
            {
                Logger.LogWarning("Diagnostic worker cancellation pending.");
                throw new Exception("Diagnostic cancellation is already pending.");
            }

            _diagnosticWorker.CancelAsync();
        }

        public event EventHandler<AssetDiagnostic> DiagnosticReady;
        public event EventHandler<Exception> DiagnosticError;
        public event EventHandler DiagnosticsComplete;
        public event EventHandler DiagnosticsCancelled;
        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;



        #endregion



        #region Asset load

        /// <summary>
        /// Hands the stored patient to DBSWIN. The caller's thread blocks while it waits for the
        /// lock and then while VDDSLink polls, up to VDDSLinkTimeout.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

            lock (_locker)
            {
                VDDSLink.VDDSLink.RegisterPatient(_patient);
            }
        }

        #endregion



        #region Acquisition

        /// <summary>
        /// Registers the given patient rather than the stored one, and blocks in the same way as
        /// RequestAssetLoad.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

            lock (_locker)
            {
                VDDSLink.VDDSLink.RegisterPatient(patient);
            }
        }

        #endregion

        #region Two-way integration

        /// <summary>
        /// Performs the same blocking registration as RequestAcquisition, for the given patient.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

            lock (_locker)
            {
                VDDSLink.VDDSLink.RegisterPatient(patient);
            }
        }

        #endregion



        #region Settings

        /// <summary>
        /// Returns no control. The connector's settings exist only in the INI file behind
        /// ConnectorSettings.
        /// </summary>
        public UserControl GetSettingsControl()
        {
            return null;
        }

        #endregion



        #endregion

        #region Background worker event handlers

        /// <summary>
        /// Runs on a pool thread. Only the listing call needs the lock, because the loop afterwards
        /// works on the returned array and does not touch the exchange file.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            DBSWINImage[] imageDescriptions;

            lock (_locker)
            {
                imageDescriptions = VDDSLink.VDDSLink.RequestImageDescriptions(args.Patient.Guid);
            }

            // A failure on one entry is reported and the loop moves on to the next entry, so one
            // bad entry does not end the listing.
            foreach (var imageDescription in imageDescriptions)
            {
                if (_metadataWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // Together with the cases in DBSWINTypeToCategory, this set covers every
                    // TypeNR from 0 to 34. Any other value reaches that switch's default, throws,
                    // and is reported as a MetadataError for that entry.
                    if (imageDescription.TypeNR == 0 ||
                        (imageDescription.TypeNR >= 10 && imageDescription.TypeNR <= 18) ||
                        imageDescription.TypeNR == 21 || imageDescription.TypeNR == 22 ||
                        (imageDescription.TypeNR >= 24 && imageDescription.TypeNR <= 28) ||
                        imageDescription.TypeNR == 31
                        ) // Skip non-imaging modality
                    {
                        continue;
                    }

                    // The teeth decide between categories. For example, an X-ray type with "11-13"
                    // becomes Radiograph, but with "0" it becomes CameraPhoto.
                    var toothNumbers = VDDSLink.VDDSLink.ParseToothNumbers(imageDescription.ToothNumbers);
                    var assetMetadata = new AssetMetadata
                    {
                        Guid = imageDescription.Guid,
                        Categories = new[] { VDDSLink.VDDSLink.DBSWINTypeToCategory(imageDescription.TypeNR, toothNumbers.Length > 0) },
                        AcquisitionDate = imageDescription.Date,
                        ToothNumbers = toothNumbers,
                        
                    };
                    // Only entries mapped to Other are marked as having no diagnostic. Every other
                    // category is offered as a file, matching the path that RequestPatientImage
                    // returns.
                    assetMetadata.IsDiagnosticAvailable = !assetMetadata.Categories.Contains(AssetCategory.Other);
                    assetMetadata.DiagnosticFormat = (assetMetadata.Categories.Contains(AssetCategory.Other) ? DataFormat.Unknown : DataFormat.File);

                    // The percentage is always 0. UserState carries either the AssetMetadata or an
                    // Exception, and the progress handler tells them apart by type.
                    _metadataWorker.ReportProgress(0, assetMetadata);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving metadata asset: " + imageDescription.Guid);
                    _metadataWorker.ReportProgress(0, ex);
                }
            }

            // Setting e.Cancel is what makes RunWorkerCompleted report Cancelled instead of
            // Complete.
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raised through the synchronization context captured by RunWorkerAsync, so it runs on the
        /// UI thread when the request came from that thread.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                MetadataError?.Invoke(this, ex);
                return;
            }

            Logger.LogInfo("MetadataReady.");
            MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
        }

        /// <summary>
        /// An exception that escaped DoWork, such as a VDDS timeout or a null patient, is reported
        /// through MetadataError. Because such a run never counts as cancelled, MetadataComplete
        /// follows it.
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
        /// First requests a listing with thumbnails enabled, so that each entry's Path names a
        /// generated thumbnail, and then matches the requested guids against that listing.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            DBSWINImage[] imageDescriptions;

            lock (_locker)
            {
                imageDescriptions = VDDSLink.VDDSLink.RequestThumbnailDescriptions(args.Patient.Guid);
            }

            foreach (var guid in args.Guids)
            {
                if (_previewWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // A guid absent from the listing makes First throw InvalidOperationException,
                    // which the catch turns into a PreviewError for that guid.
                    var preview = new AssetPreview
                    {
                        Guid = guid,
                        AssetRects = null,
                    };

                    // Get thumbnail from disk
                    var assetThumbnail = imageDescriptions.First(i => i.Guid == guid).Path;

                    // A listed entry without a thumbnail file is skipped silently, so neither
                    // PreviewReady nor PreviewError is raised for that guid.
                    if (!File.Exists(assetThumbnail))
                    {
                        continue;
                    }

                    preview.PreviewImage = BitmapUtility.LoadBitmapFromFile(assetThumbnail);

                    _previewWorker.ReportProgress(0, preview);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving preview: " + guid);
                    _previewWorker.ReportProgress(0, ex);
                }
            }

            if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
                return;
            }

            Logger.LogInfo("PreviewReady.");
            PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
        }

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
        /// Unlike the other workers, this one makes no initial listing. Each guid gets its own
        /// MMOEXPORT exchange under the lock, so other VDDS requests can run between two images.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            foreach (var guid in args.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    string result;
                    lock (_locker)
                    {
                        result = VDDSLink.VDDSLink.RequestPatientImage(guid);
                    }

                    // The returned path is loaded outside the lock, since loading it no longer
                    // touches the exchange file.
                    var diagnostic = new AssetDiagnostic
                    {
                        Guid = guid,
                        DiagnosticImage = BitmapUtility.LoadBitmapFromFile(result),
                    };

                    _diagnosticWorker.ReportProgress(0, diagnostic);

                    // Marks the run as cancelled when cancellation arrived while this image was
                    // being exported. The next iteration then breaks.
                    if (_diagnosticWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving diagnostic: " + guid);
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }
        }

        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
                return;
            }

            Logger.LogInfo("DiagnosticReady");
            DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
        }

        /// <summary>
        /// Follows the same order as the metadata handler: an escaped exception gives
        /// DiagnosticError, followed by DiagnosticsComplete.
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

        #endregion
    }
}
