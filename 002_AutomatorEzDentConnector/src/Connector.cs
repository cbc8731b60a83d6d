/*
 * Lets a host application work with EzDent images through EzBridge. SelectPatient stores a
 * patient, and each request captures it at start. Metadata, preview and diagnostic requests each
 * run on their own BackgroundWorker: the worker issues one EzBridge command, polls until it
 * finishes, is cancelled or times out, and passes each result or exception to ReportProgress. The
 * progress and completion handlers turn these into the public Ready, Error, Complete and Cancelled
 * events. Acquisition and integration run on the caller's thread: they create the patient in
 * EzBridge, wait for that command, then launch EzBridge. RequestAssetLoad reads _patient, so a
 * patient must be selected first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.EzDentConnector.EzBridge;
using Automator.EzDentConnector.Properties;
using Automator.Utility;

namespace Automator.EzDentConnector
{
    public class Connector : IConnector
    {
        /// <summary>
        /// Static, so every Connector instance shares it; ConfigureLogging looks up each sink by
        /// name before adding it, so building a second Connector adds no duplicate trace or file
        /// sink.
        /// </summary>
        public static readonly BitFactory.Logging.CompositeLogger Logger = new BitFactory.Logging.CompositeLogger();

        /// <summary>
        /// Poll interval in milliseconds for every command wait loop. With the default
        /// EzBridgeTimeout of 30000, millisecondsWaited steps 0, 25, … 30000, which is at most 1201
        /// sleeps, or about 30 s.
        /// </summary>
        private const int CommandSleepTime = 25;

        /// <summary>
        /// Set by SelectPatient and cleared by ClearPatient; the request methods copy it into
        /// WorkerArgs when they start.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// Each worker runs one request at a time, and a second request while it is busy throws.
        /// Progress reporting is needed for the per-item ReportProgress calls, and cancellation
        /// support is needed for CancelAsync.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Argument handed to RunWorkerAsync, so DoWork works on the patient and GUID list captured
        /// at request time even if _patient changes later; metadata requests pass an empty GUID
        /// array.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged and RunWorkerCompleted through the
        /// synchronization context that was current when RunWorkerAsync was called, so the public
        /// events below reach a UI caller on its own thread.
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
        /// Sinks are added only when EnableLogging is set, but the version lines are logged either
        /// way. Afterwards, any connector log file created 30 or more days ago is deleted.
        /// </summary>
        private void ConfigureLogging()
        {
            var appDataPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                    Logger.AddLogger("TraceLogger", new BitFactory.Logging.TraceLogger());
                // The file name pattern starts with EzDent_Connector_ and ends in .txt, which is
                // what the cleanup search below matches.
                if (Logger.FindLogger("RollingFileLogger") == null)
                    Logger.AddLogger("RollingFileLogger", new BitFactory.Logging.RollingFileLogger(new BitFactory.Logging.RollingFileLogger.RollOverDateStrategy(Path.Combine(appDataPath, "EzDent_Connector_{timestamp:yyyy_MM_dd}.txt"))));
            }
            Logger.Application = "EzDent Connector";
            Logger.LogInfo($"Assembly load. Version: {Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.LogInfo($"Operating system version string: {Environment.OSVersion.VersionString}");

            // only keep the last 30 days of logs
            try
            {
                // Age is measured from the file's creation time, so a file created 31 days ago is
                // deleted and one from 29 days ago is kept. Any exception, such as a missing
                // folder or a locked file, ends the whole cleanup and is only logged.
                foreach (var logfilePath in Directory.GetFiles(appDataPath, "EzDent_Connector_*.txt")
                .Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    File.Delete(logfilePath);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// Fixed identifier returned for this connector.
        /// </summary>
        public string Guid { get { return "6ff865e1-1f17-4871-adf0-39c1eb4b7319"; } }
        public string ShortName { get { return "EzDent"; } }
        public string LongName { get { return "Vatech EzDent"; } }
        public Bitmap ToolbarIcon { get { return Resources.Icon; } }
        /// <summary>
        /// A new array is built on each read, so callers may change it without affecting the
        /// connector.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities { get { return new[] { AssetCategory.Radiograph, AssetCategory.Photograph, AssetCategory.Panorex, AssetCategory.Cephalo, AssetCategory.Impression, AssetCategory.ThreeD }; } }

        public void SetLicensingInformation(string additionalInfo) { }

        public void SelectPatient(Patient patient)
        {
            _patient = patient;
        }

        public void ClearPatient()
        {
            _patient = null;
        }

        /// <summary>
        /// Results arrive as MetadataReady once per asset and MetadataError once per failed asset,
        /// followed by MetadataCancelled or MetadataComplete.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");
            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            _metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[0] });
        }

        /// <summary>
        /// Throws only while a cancellation is already pending. BackgroundWorker clears that flag
        /// the next time RunWorkerAsync starts the worker.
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

        /// <summary>
        /// A null guids array throws at the logging line before the worker starts.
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

        /// <summary>
        /// Runs synchronously with the selected patient's GUID; with no selected patient,
        /// _patient.Guid throws NullReferenceException.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");
            EzBridgeHelper.RunEzBridge(_patient.Guid, guid);
        }

        /// <summary>
        /// Uses the patient argument, not _patient. The calling thread is blocked for up to
        /// EzBridgeTimeout while CreatePatient runs. A nonzero result is only logged, so EzBridge
        /// is still launched. The helper is disposed before RunEzBridge is called.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");
            using (var helper = new EzBridgeHelper())
            {
                helper.CreatePatient(patient);
                // The loop ends either because the command finished (break) or because the time
                // ran out; it does not record which.
                for (int millisecondsWaited = 0; millisecondsWaited <= ConnectorSettings.EzBridgeTimeout; millisecondsWaited += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!helper.IsCommandProcessing())
                        break;
                }

                // The check is repeated after the loop to tell a timeout from completion. A
                // command that finishes during the last sleep counts as done.
                if (helper.IsCommandProcessing())
                    throw new Exception("CreatePatient timeout!");

                var result = helper.GetCommandResult();
                if (result.Value != 0)
                    Logger.LogWarning($"CreatePatient result: {result.Value}, {result.Text}");
            }

            EzBridgeHelper.RunEzBridge(patient.Guid);
        }
        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Same CreatePatient, wait and launch sequence as RequestAcquisition, also on the caller's
        /// thread.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");
            using (var helper = new EzBridgeHelper())
            {
                helper.CreatePatient(patient);
                for (int millisecondsWaited = 0; millisecondsWaited <= ConnectorSettings.EzBridgeTimeout; millisecondsWaited += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!helper.IsCommandProcessing())
                        break;
                }

                if (helper.IsCommandProcessing())
                    throw new Exception("CreatePatient timeout!");

                var result = helper.GetCommandResult();
                if (result.Value != 0)
                    Logger.LogWarning($"CreatePatient result: {result.Value}, {result.Text}");
            }

            EzBridgeHelper.RunEzBridge(patient.Guid);
        }

        /// <summary>
        /// No settings control is supplied; callers get null.
        /// </summary>
        public UserControl GetSettingsControl()
        {
            return null;
        }

        /// <summary>
        /// One SearchImage call for the captured patient, then one AssetMetadata per returned
        /// image, each reported as soon as it is built.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var workerArgs = (WorkerArgs)e.Argument;
            // Starts empty, so a nonzero SearchImage result yields no assets and the worker still
            // ends with MetadataComplete.
            var imageResults = new EzBridgeImageResult[0];
            using (var helper = new EzBridgeHelper())
            {
                helper.SearchImage(workerArgs.Patient);
                for (int millisecondsWaited = 0; millisecondsWaited <= ConnectorSettings.EzBridgeTimeout; millisecondsWaited += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    // Checking cancellation inside the poll loop lets CancelMetadataRequest take
                    // effect within about one 25 ms sleep.
                    if (_metadataWorker.CancellationPending || !helper.IsCommandProcessing())
                        break;
                }

                // Tested before the timeout check, so a cancellation takes precedence over a
                // timeout.
                if (_metadataWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // An exception here leaves DoWork (disposing the helper) and reaches
                // RunWorkerCompleted as e.Error, which raises MetadataError and then
                // MetadataComplete.
                if (helper.IsCommandProcessing())
                    throw new Exception("SearchImage timeout!");

                var result = helper.GetCommandResult();
                if (result.Value != 0)
                    Logger.LogWarning($"SearchImage result: {result.Value}, {result.Text}");
                else
                    imageResults = helper.GetCommandImageResult();
            }

            // Each image has its own try block, so one bad record reports MetadataError and the
            // loop goes on to the next. Bad records include an unknown modality, an unparseable
            // date or a file name shorter than three characters.
            foreach (var imageResult in imageResults)
            {
                if (_metadataWorker.CancellationPending)
                    break;

                try
                {
                    var category = EzModalityToAssetCategory(imageResult.Modality);
                    // Modalities Impression, IOScanner and ThreeDObject all map to Impression and
                    // are skipped without any event.
                    if (category.Equals(AssetCategory.Impression)) // don't include 3D impressions
                        continue;

                    // The EzBridge image file name serves as the asset GUID. AcqDateTime is parsed
                    // with the current culture and converted to UTC as if it were local time. In
                    // the 3D check below, the "dcm" test compares the last three characters of
                    // that name, case-sensitively.
                    var metadata = new AssetMetadata
                    {
                        Guid = imageResult.ImgFileName,
                        Categories = new[] { EzModalityToAssetCategory(imageResult.Modality) },
                        AcquisitionDate = DateTime.Parse(imageResult.AcqDateTime).ToUniversalTime(),
                        ToothNumbers = EzAcqModeToToothNumbers(imageResult.AcqMode, workerArgs.Patient),
                        IsDiagnosticAvailable = true,
                        DiagnosticFormat = DataFormat.Bitmap,
                        IsAssetViewset = false,
                        AssetGuids = null
                    };

                    // 3D models will not be downloaded
                    if (metadata.Categories[0] == AssetCategory.Impression || metadata.Categories[0] == AssetCategory.ThreeD || metadata.Guid.Substring(metadata.Guid.Length - 3).Equals("dcm"))
                        metadata.IsDiagnosticAvailable = false;

                    // The asset is raised through ProgressChanged; the progress percentage is
                    // always 0 and not used.
                    _metadataWorker.ReportProgress(0, metadata);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving metadata asset: {imageResult.ImgFileName}");
                    _metadataWorker.ReportProgress(0, ex);
                }
            }

            // Set even when every image was processed, if a cancellation arrived after the last
            // check, so the caller then gets MetadataCancelled instead of MetadataComplete.
            if (_metadataWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// UserState holds either an Exception or an AssetMetadata; the type test picks which event
        /// to raise.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var ex = e.UserState as Exception;
            if (ex != null)
            {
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
        /// An exception in DoWork raises MetadataError and then the completion or cancellation
        /// event, so handlers can receive both.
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
        /// Each GUID gets its own helper and DownloadThumbnail command. A timeout, a load failure
        /// or a file error for one GUID is caught and reported as PreviewError, and the loop moves
        /// on. A nonzero result is only logged, and that GUID gets no event.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var workerArgs = (WorkerArgs)e.Argument;
            foreach (var guid in workerArgs.Guids)
            {
                if (_previewWorker.CancellationPending)
                    break;

                try
                {
                    using (var helper = new EzBridgeHelper())
                    {
                        helper.DownloadThumbnail(guid);
                        for (int millisecondsWaited = 0; millisecondsWaited <= ConnectorSettings.EzBridgeTimeout; millisecondsWaited += CommandSleepTime)
                        {
                            Thread.Sleep(CommandSleepTime);
                            if (_previewWorker.CancellationPending || !helper.IsCommandProcessing())
                                break;
                        }

                        // Returning here ends the whole request; the remaining GUIDs are skipped
                        // and PreviewsCancelled follows.
                        if (_previewWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // Unlike in the metadata worker, this exception is caught below, so a
                        // timeout affects only this GUID.
                        if (helper.IsCommandProcessing())
                            throw new Exception("DownloadThumbnail timeout!");

                        var result = helper.GetCommandResult();
                        if (result.Value != 0)
                            Logger.LogWarning($"DownloadThumbnail result: {result.Value}, {result.Text}");
                        else
                        {
                            var thmFileResult = helper.GetCommandThmFileResult();
                            var preview = new AssetPreview
                            {
                                Guid = guid,
                                PreviewImage = BitmapUtility.LoadBitmapFromFile(thmFileResult.ThmFileName),
                                AssetRects = null
                            };
                            // The bitmap is loaded and handed to ReportProgress before the
                            // thumbnail file is deleted.
                            _previewWorker.ReportProgress(0, preview);

                            // clean up the image file
                            File.Delete(thmFileResult.ThmFileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving preview: {guid}");
                    _previewWorker.ReportProgress(0, ex);
                }
            }

            // Covers a cancellation that arrived after the last GUID's check.
            if (_previewWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// UserState holds either an Exception or an AssetPreview; the type test picks which event
        /// to raise.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var ex = e.UserState as Exception;
            if (ex != null)
            {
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
        /// An exception in DoWork raises PreviewError and then PreviewsCancelled or
        /// PreviewsComplete.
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
        /// Same per-GUID flow as the preview worker, but it runs DownloadImage and returns the full
        /// image as an AssetDiagnostic.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var workerArgs = (WorkerArgs)e.Argument;
            foreach (var guid in workerArgs.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                    break;

                try
                {
                    using (var helper = new EzBridgeHelper())
                    {
                        helper.DownloadImage(guid);
                        for (int millisecondsWaited = 0; millisecondsWaited <= ConnectorSettings.EzBridgeTimeout; millisecondsWaited += CommandSleepTime)
                        {
                            Thread.Sleep(CommandSleepTime);
                            if (_diagnosticWorker.CancellationPending || !helper.IsCommandProcessing())
                                break;
                        }

                        // Ends the request at once; the remaining GUIDs are skipped and
                        // DiagnosticsCancelled follows.
                        if (_diagnosticWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // Caught below and reported as DiagnosticError for this GUID only; the
                        // loop continues.
                        if (helper.IsCommandProcessing())
                            throw new Exception("DownloadImage timeout!");

                        var result = helper.GetCommandResult();
                        if (result.Value != 0)
                            Logger.LogWarning($"DownloadImage result: {result.Value}, {result.Text}");
                        else
                        {
                            var imgFileResult = helper.GetCommandImgFileResult();
                            var image = new AssetDiagnostic
                            {
                                Guid = guid,
                                DiagnosticImage = BitmapUtility.LoadBitmapFromFile(imgFileResult.ImgFileName)
                            };
                            // The image is loaded and reported before its file is deleted.
                            _diagnosticWorker.ReportProgress(0, image);

                            // clean up the image file
                            File.Delete(imgFileResult.ImgFileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving diagnostic: {guid}");
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }

            // Covers a cancellation that arrived after the last GUID's check.
            if (_diagnosticWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// UserState holds either an Exception or an AssetDiagnostic; the type test picks which
        /// event to raise.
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
        /// An exception in DoWork raises DiagnosticError and then DiagnosticsCancelled or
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
        /// Matching is exact and case-sensitive, so "Panorama" becomes Panorex but "panorama"
        /// throws. In the metadata worker the throw is caught per asset and becomes a
        /// MetadataError.
        /// </summary>
        private AssetCategory EzModalityToAssetCategory(string modality)
        {
            switch (modality)
            {
                case "DSLR":
                case "Capture":
                    return AssetCategory.Cephalo;
                case "IOSensor":
                case "IOXRay":
                    return AssetCategory.Radiograph;
                case "IOCamera":
                    return AssetCategory.Photograph;
                case "Cephalo":
                case "Panorama":
                    return AssetCategory.Panorex;
                case "Impression":
                case "IOScanner":
                case "ThreeDObject":
                    return AssetCategory.Impression;
                case "ThreeDPhoto":
                case "CT":
                    return AssetCategory.ThreeD;
                case "File":
                case "Unknown":
                case "Other":
                    return AssetCategory.Other;
                default:
                    throw new ArgumentOutOfRangeException($"Image modality not recognized by EzDent: {modality}");
            }
        }

        // Tooth positions follow the FDI numbering (see http://www.world-dental-fed.org/content/notation-permanent-teeth).
        private int[] EzAcqModeToToothNumbers(string acqMode, Patient patient)
        {
            // Tries a specific tooth first. For example, "36" followed by anything parses to 36,
            // and if 36 is a permanent or primary FDI number the result is [36]. A code shorter
            // than two characters makes Substring throw. A code like "99X" is not an FDI number
            // and is longer than two characters, so the result is empty.
            int toothNumber;
            if (int.TryParse(acqMode.Substring(0, 2), out toothNumber))
            {
                // specific tooth numbers can be specified
                if (ToothUtility.FdiPermanents.Contains(toothNumber) || ToothUtility.FdiPrimaries.Contains(toothNumber))
                    return new[] { toothNumber };
            }

            // codes longer than 2 characters don't map to tooth numbers
            if (acqMode.Length > 2)
                return new int[0];

            // Age is computed from calendar years only. For example, a patient born in December
            // 2012 counts as 13 throughout 2025. The check reads the metadata worker's patient
            // snapshot, not the currently selected patient.
            if ((DateTime.Now.Year - patient.DateOfBirth.Year) >= 13)
            {
                // permanent dentition
                switch (acqMode)
                {
                    // In FDI notation quadrants 1 to 4 are permanent upper right, upper left,
                    // lower left and lower right, so "R8" gives the upper and lower right third
                    // molars, 18 and 48.
                    case "R8":
                        return new[] { 18, 48 };
                    case "R7":
                        return new[] { 17, 47 };
                    case "R6":
                        return new[] { 16, 46 };
                    case "R5":
                        return new[] { 15, 45 };
                    case "R4":
                        return new[] { 14, 44 };
                    case "R3":
                        return new[] { 13, 43 };
                    case "R2":
                        return new[] { 12, 42 };
                    case "R1":
                        return new[] { 11, 41 };
                    // Codes starting with L move to quadrants 2 and 3; for example "L1" gives 21
                    // and 31.
                    case "L1":
                        return new[] { 21, 31 };
                    case "L2":
                        return new[] { 22, 32 };
                    case "L3":
                        return new[] { 23, 33 };
                    case "L4":
                        return new[] { 24, 34 };
                    case "L5":
                        return new[] { 25, 35 };
                    case "L6":
                        return new[] { 26, 36 };
                    case "L7":
                        return new[] { 27, 37 };
                    case "L8":
                        return new[] { 28, 38 };
                }
            }
            else
            {
                // primary dentition – note that R8, R7, R6, L6, L7, and L8 values are the same for both dentitions
                switch (acqMode)
                {
                    // Primary teeth use quadrants 5 to 8, so "R5" gives 55 and 85, the upper and
                    // lower right second primary molars.
                    case "R5":
                        return new[] { 55, 85 };
                    case "R4":
                        return new[] { 54, 84 };
                    case "R3":
                        return new[] { 53, 83 };
                    case "R2":
                        return new[] { 52, 82 };
                    case "R1":
                        return new[] { 51, 81 };
                    // For the left side the primary quadrants are 6 and 7; for example "L3" gives
                    // 63 and 73.
                    case "L1":
                        return new[] { 61, 71 };
                    case "L2":
                        return new[] { 62, 72 };
                    case "L3":
                        return new[] { 63, 73 };
                    case "L4":
                        return new[] { 64, 74 };
                    case "L5":
                        return new[] { 65, 75 };
                    case "R8":
                        return new[] { 18, 48 };
                    case "R7":
                        return new[] { 17, 47 };
                    case "R6":
                        return new[] { 16, 46 };
                    case "L6":
                        return new[] { 26, 36 };
                    case "L7":
                        return new[] { 27, 37 };
                    case "L8":
                        return new[] { 28, 38 };
                }
            }

            // no match
            return new int[0];
        }
    }
}
