/*
 * Implements IConnector over the statically imported wrapper. It reports fixed identity values,
 * keeps the selected patient, and answers metadata, preview and diagnostic requests by running one
 * BackgroundWorker per request kind over the patient's folder, raising each result or failure as
 * an event. Each request copies the current patient into a WorkerArgs, so a later SelectPatient or
 * ClearPatient does not redirect a run that has already started. The metadata worker and
 * ClearPatient share the image info cache under a lock. Viewer, acquisition and integration
 * requests call the wrapper directly and log failures instead of throwing them.
 */
using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static Automator.LanvirioConnector.Lanvirio.LanvirioWrapper;

namespace Automator.LanvirioConnector
{
    public class Connector : IConnector
    {
        public const string ConnectorGuid = "e830bc03-80ac-4f2a-be74-82999a26ce8e";

        /// <summary>
        /// Static, so every Connector instance writes through the same logger set. ConfigureLogging
        /// checks each name before adding, so a second instance does not attach duplicate trace or
        /// file loggers.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// Set by SelectPatient and cleared to null by ClearPatient. Requests copy it at call time
        /// rather than reading it while their worker runs.
        /// </summary>
        private Patient _patient;

        /// <summary>
        /// Progress and cancellation are enabled on all three workers. ReportProgress and
        /// CancelAsync throw InvalidOperationException when these flags are off.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Cache of loaded image info keyed by file name. The metadata worker fills it on a pool
        /// thread and ClearPatient empties it on the caller's thread, so every access locks the
        /// dictionary itself.
        /// </summary>
        private readonly Dictionary<string, ImageInfo> _imageInfoDictionary = new Dictionary<string, ImageInfo>();

        /// <summary>
        /// Handlers are attached once here, before any Request call can start a worker. DoWork runs
        /// on a pool thread, while ProgressChanged and RunWorkerCompleted are posted through the
        /// synchronization context captured when RunWorkerAsync is called, when one is present.
        /// </summary>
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
            ConfigureLogging();
        }

        /// <summary>
        /// Trace and daily file loggers are added only when logging is enabled. Version details are
        /// then logged, and log files created 30 or more days ago are deleted. Cleanup failures,
        /// such as a missing app data folder, are logged and swallowed so construction does not
        /// fail.
        /// </summary>
        private void ConfigureLogging()
        {
            var appDataPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null) { Logger.AddLogger("TraceLogger", new TraceLogger()); }
                // The file name pattern has the same prefix and extension that the cleanup below
                // searches for, so old daily files are found and removed.
                if (Logger.FindLogger("RollingFileLogger") == null) { Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(appDataPath, "Lanvirio_Connector_{timestamp:yyyy_MM_dd}.txt")))); }
            }
            Logger.Application = "Lanvirio Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);
            try
            {
                // Where is deferred, so each file's creation time is read inside the foreach, and
                // an exception raised there is still caught below. Example: a file created 29.9
                // days ago gives TotalDays below 30 and is kept.
                var files = Directory.GetFiles(appDataPath, "Lanvirio_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);
                foreach (var file in files)
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        #region Identification
        public string Guid
        {
            get { return ConnectorGuid; }
        }

        public string ShortName
        {
            get { return "Lanvirio"; }
        }

        public string LongName
        {
            get { return "Kodak Lanvirio"; }
        }

        Bitmap IConnector.ToolbarIcon
        {
            get { return Properties.Resources.Logo; }
        }

        /// <summary>
        /// A new array is built on every read, so a caller can change the one it gets without
        /// affecting later reads.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralColor, AssetCategory.ExtraoralColor, AssetCategory.IntraoralXray, AssetCategory.ExtraoralXray, AssetCategory.ThreeDeeModel, AssetCategory.ThreeD };

        public void SetLicensingInformation(string additionalInfo) { }
        #endregion

        #region Patient
        /// <summary>
        /// patient must not be null, because its Guid is read for the log. TWStop is called before
        /// the new patient is stored, and the image info cache is left as it is, unlike in
        /// ClearPatient.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            TWStop();
            _patient = patient;
        }

        /// <summary>
        /// Empties the cache under the same lock the metadata worker uses, so a running scan never
        /// sees the dictionary mid-change.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
            lock (_imageInfoDictionary)
            {
                _imageInfoDictionary.Clear();
            }
        }
        #endregion

        #region Metadata
        /// <summary>
        /// Throws while a metadata scan is still running rather than queueing a second one. The
        /// scan reads every file in the patient folder, so it is given an empty Guids array.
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

        /// <summary>
        /// CancellationPending stays true from CancelAsync until the next RunWorkerAsync. A second
        /// cancel call therefore throws even after the cancelled run has finished, until a new
        /// request starts. Cancelling an idle worker does not throw the first time.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");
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

        #region Previews
        /// <summary>
        /// Uses the same busy rule as RequestMetadata. guids must not be null because its Length is
        /// logged, and each entry is treated as a file name inside the patient folder.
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

        #region Diagnostics
        /// <summary>
        /// Follows the same pattern as RequestPreviews, but its worker loads the full subfile
        /// rather than the reduced one.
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
        #endregion

        #region Dynamic Viewer
        /// <summary>
        /// Resolves the asset against the currently selected patient's folder. Failures from
        /// StartAndSendPatient, and a non-success TWOpenFile result, are logged and not passed on.
        /// The path is built before the try, so an exception there reaches the caller.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);
            var assetPath = Path.Combine(GetPatientDirectory(_patient), guid);
            try
            {
                StartAndSendPatient(_patient);
                var result = TWOpenFile(assetPath);
                if (result != E_TI_ERROR.TI_SUCCESS)
                {
                    throw new Exception($"TWOpenFile returned: {result}");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Uses the patient passed in, not the selected one. A non-success TWAcquire result becomes
        /// an exception only so the shared catch logs it, and the caller never sees it. request
        /// must not be null, since its preset is logged before the try.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);
            try
            {
                StartAndSendPatient(patient);
                var result = TWAcquire(RequestToAcqType(request));
                if (result != E_TI_ERROR.TI_SUCCESS)
                {
                    throw new Exception($"TWAcquire returned: {result}");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Only starts and sends the patient, and any failure inside is logged and swallowed.
        /// patient.Guid is read before the try, so a null patient throws to the caller.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);
            try
            {
                StartAndSendPatient(patient);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new control per call, and that control reads the current settings in its
        /// constructor.
        /// </summary>
        public UserControl GetSettingsControl()
        {
            return new SettingsControl();
        }

        #region Worker event handlers
        /// <summary>
        /// Scans every file in the requested patient's folder and reports one AssetMetadata as
        /// progress for each image that loads and whose type is not IMAGE_FMS. A failure on one
        /// file is reported as Exception progress and the scan goes on. A missing folder ends the
        /// run at once, which then completes with no results.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The folder comes from the WorkerArgs patient, so a patient change during the run
            // does not change which folder is read.
            var args = (WorkerArgs)e.Argument;
            var patDir = GetPatientDirectory(args.Patient);
            if (!Directory.Exists(patDir))
            {
                // nothing to do...
                return;
            }
            // Each file name becomes the asset Guid, so combining that name with the patient
            // folder gives the path the preview and diagnostic workers open.
            var images = Directory.GetFiles(patDir);
            foreach (var img in images)
            {
                // Cancellation is checked once per file, so CancelAsync takes effect only after
                // the current file finishes.
                if (_metadataWorker.CancellationPending) { break; }
                try
                {
                    ImageInfo info = new ImageInfo();
                    var guid = Path.GetFileName(img);
                    // ClearPatient empties the cache on the caller's thread, so it is read under a lock.
                    lock (_imageInfoDictionary)
                    {
                        // A file is loaded at most once while its entry stays cached. Failed loads
                        // are not cached, so they are retried on the next scan.
                        if (!_imageInfoDictionary.ContainsKey(guid))
                        {
                            if (RALoadImage(img, ref info))
                            { _imageInfoDictionary.Add(guid, info); }
                            else
                            { Logger.LogWarning("Could not load: " + img); }
                        }
                        // Reached when the load just failed: that file produces no event, only the
                        // warning above.
                        if (!_imageInfoDictionary.ContainsKey(guid))
                        {
                            continue;
                        }

                        // IMAGE_FMS entries stay in the cache but are never reported as metadata.
                        if (_imageInfoDictionary[guid].eImageType == E_IMAGE_TYPE.IMAGE_FMS)
                        {
                            continue;
                        }
                        // info is read out while the lock is held, and the metadata below uses
                        // this local variable after the lock is released.
                        info = _imageInfoDictionary[guid];
                    }

                    // The date and time strings are joined and must form exactly 14 digits in
                    // yyyyMMddHHmmss order, for example an 8-digit date followed by a 6-digit
                    // time. The parsed value is treated as local time and converted to UTC. A
                    // malformed string throws FormatException, which is caught below and reported
                    // as a MetadataError for this file only.
                    var metadata = new AssetMetadata
                    {
                        Guid = guid,
                        AcquisitionDate = DateTime.ParseExact(info.wcDate + info.wcTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToUniversalTime(),
                        Categories = new[] { ImageTypeToAssetCategory(info.eImageType, info.bColor) },
                        ToothNumbers = TeethNumberToArray(info.wcTeethNumber),
                        IsAssetViewset = false,
                        IsDiagnosticAvailable = true,
                        DiagnosticFormat = DataFormat.Jpg,
                        AssetGuids = null,
                    };
                    // The percentage is unused. UserState carries either this metadata or an
                    // Exception, and the ProgressChanged handler tells them apart by type.
                    _metadataWorker.ReportProgress(0, metadata);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving metadata asset: " + img);
                    _metadataWorker.ReportProgress(0, ex);
                }
            }
            // Set even when cancellation arrived after the last file, so RunWorkerCompleted
            // reports the run as cancelled rather than complete.
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// MetadataError and MetadataReady are raised on the context captured by RunWorkerAsync.
        /// Any UserState that is not an Exception is cast to AssetMetadata.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var ex = e.UserState as Exception;
            if (ex != null)
            {
                // report the exception
                Logger.LogError(ex);
                MetadataError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo("MetadataReady.");
                MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
            }
        }

        /// <summary>
        /// An exception that escaped DoWork arrives as e.Error with e.Cancelled false, so
        /// MetadataError is raised and then MetadataComplete still fires.
        /// </summary>
        private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                MetadataError?.Invoke(this, e.Error);
            }
            // If operation is cancelled, never return MetadataComplete.
            // We have a MetadataCancelled event, which should be used as needed.
            if (e.Cancelled)
            {
                Logger.LogInfo("MetadataCancelled.");
                MetadataCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }
            Logger.LogInfo("MetadataComplete.");
            MetadataComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Holds what a request needs, handed to RunWorkerAsync so the worker never reads _patient
        /// while it runs.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        /// <summary>
        /// Combines each requested Guid with the patient folder, loads its reduced subfile as a
        /// handle, and turns that into a Bitmap for PreviewReady. An unreadable asset (a zero
        /// handle or a failed bitmap conversion) is only logged as a warning and skipped, raising
        /// no PreviewError. Other exceptions do raise it.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            // Asset Guids are file names relative to the requested patient's folder.
            var patDir = GetPatientDirectory(args.Patient);
            foreach (var guid in args.Guids)
            {
                if (_previewWorker.CancellationPending) { break; }
                try
                {
                    var assetPath = Path.Combine(patDir, guid);
                    var previewHandle = RAConvertToHGlobal(assetPath, E_SUBFILETYPE.SUBFILE_REDUCED);
                    if (previewHandle == IntPtr.Zero) { Logger.LogWarning("Could not load preview for: " + guid); continue; }
                    Bitmap previewImage;
                    try
                    {
                        previewImage = BitmapInfoHeader.DibToBmp(previewHandle);
                    }
                    catch
                    {
                        Logger.LogWarning("Could not load preview for: " + guid);
                        continue;
                    }

                    // AssetRects is null and ViewsetSize is empty because each preview is a single
                    // image, matching IsAssetViewset false in the metadata.
                    var preview = new AssetPreview
                    {
                        Guid = guid,
                        PreviewImage = previewImage,
                        AssetRects = null,
                        ViewsetSize = Size.Empty,
                    };
                    // Follows the metadata worker's progress convention: the preview travels as
                    // UserState to the handler on the captured context.
                    _previewWorker.ReportProgress(0, preview);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving preview: " + guid);
                    _previewWorker.ReportProgress(0, ex);
                }
            }
            // As in the metadata worker, a cancel still pending at the end marks the whole run
            // cancelled.
            if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Exceptions go to PreviewError, and anything else is cast to AssetPreview for
        /// PreviewReady.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var ex = e.UserState as Exception;
            if (ex != null)
            {
                // report the exception
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo("PreviewReady.");
                PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
            }
        }

        /// <summary>
        /// As with metadata, an exception that escaped DoWork raises PreviewError and is then
        /// followed by PreviewsComplete.
        /// </summary>
        private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                PreviewError?.Invoke(this, e.Error);
            }
            // If operation is cancelled, never return PreviewsComplete.
            // We have a PreviewsCancelled event, which should be used as needed
            if (e.Cancelled)
            {
                Logger.LogInfo("PreviewsCancelled.");
                PreviewsCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }
            Logger.LogInfo("PreviewsComplete.");
            PreviewsComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors the preview worker but requests SUBFILE_FULL and reports DiagnosticReady for
        /// each image. Zero handles and failed bitmap conversions are skipped with a warning only.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            var patDir = GetPatientDirectory(args.Patient);
            foreach (var guid in args.Guids)
            {
                if (_diagnosticWorker.CancellationPending) { break; }
                try
                {
                    var assetPath = Path.Combine(patDir, guid);
                    var diagnosticHandle = RAConvertToHGlobal(assetPath, E_SUBFILETYPE.SUBFILE_FULL);
                    if (diagnosticHandle == IntPtr.Zero) { Logger.LogWarning("Could not load diagnostic for: " + guid); continue; }
                    Bitmap diagnosticImage;
                    try
                    {
                        diagnosticImage = BitmapInfoHeader.DibToBmp(diagnosticHandle);
                    }
                    catch
                    {
                        Logger.LogWarning("Could not load diagnostic for: " + guid);
                        continue;
                    }

                    var diagnostic = new AssetDiagnostic()
                    {
                        Guid = guid,
                        DiagnosticImage = diagnosticImage,
                    };
                    _diagnosticWorker.ReportProgress(0, diagnostic);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error retrieving diagnostic: " + guid);
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }
            if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Exceptions go to DiagnosticError, and anything else is cast to AssetDiagnostic.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var ex = e.UserState as Exception;
            if (ex != null)
            {
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo("DiagnosticReady");
                DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
            }
        }

        /// <summary>
        /// An exception that escaped DoWork raises DiagnosticError and is then followed by
        /// DiagnosticsComplete unless the run was cancelled.
        /// </summary>
        private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);
                DiagnosticError?.Invoke(this, e.Error);
            }
            // If operation is cancelled, never return DiagnosticsComplete.
            // We have a DiagnosticsCancelled event, which should be used as needed
            if (e.Cancelled)
            {
                Logger.LogInfo("DiagnosticsCancelled.");
                DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }
            Logger.LogInfo("DiagnosticsComplete.");
            DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
