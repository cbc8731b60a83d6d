/*
 * Connects the host's IConnector contract to an external bridge driven through HdxHelper, covering
 * image listing, preview and full-image retrieval, asset opening, acquisition and patient
 * registration. Metadata, preview and diagnostic requests each run on their own BackgroundWorker.
 * Each worker posts either a result or an exception through ReportProgress, and the handlers turn
 * these into the matching Ready or Error event, then a Complete or Cancelled event. Every bridge
 * command is followed by the same polling wait on IsCommandProcessing, bounded by HdxBridgeTimeout
 * from ConnectorSettings. Calls share two pieces of state: the selected patient and a
 * file-name-to-modality map filled during metadata runs. So SelectPatient and a metadata run must
 * come before asset loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.HDXWillConnector.HDXHelper;
using Automator.HDXWillConnector.Properties;
using Automator.Utility;
using BitFactory.Logging;

namespace Automator.HDXWillConnector
{
    /// <summary>
    /// One instance holds the selected patient and three independent workers, so metadata, previews
    /// and diagnostics may run at once, but each kind runs only one request at a time.
    /// </summary>
    public class Connector : IConnector
    {
        /// <summary>
        /// Static and shared by all instances; ConfigureLogging looks up sinks by name before
        /// adding them, so constructing several connectors does not attach duplicate trace or file
        /// loggers.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();
        /// <summary>
        /// Poll interval in milliseconds for every wait loop; with the default HdxBridgeTimeout of
        /// 30000 a loop runs i = 0, 25, ..., 30000, that is 1201 sleeps or about 30 seconds before
        /// giving up.
        /// </summary>
        private const int CommandSleepTime = 25;
        /// <summary>
        /// Set by SelectPatient and read when a request starts; WorkerArgs captures it, so a later
        /// SelectPatient or ClearPatient does not change a run already in progress.
        /// </summary>
        private Patient _patient;
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        /// <summary>
        /// Maps an image FileName, which doubles as the asset Guid, to its modality cast to int.
        /// The metadata worker thread writes it and RequestAssetLoad reads it, so every access
        /// locks the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, int> _modalityDictionary = new Dictionary<string, int>();

        /// <summary>
        /// Handlers are wired once here and the workers are reused for every request, which is why
        /// the request methods refuse to start a worker that is still busy.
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

        private void ConfigureLogging()
        {
            // The same folder receives the rolling log files and is scanned for old ones below, so
            // both must keep the same directory and file name prefix.
            var logPath = IniSettingsUtility.UserAppDataPath;
            // Sinks are attached only when the setting is on; with it off, the messages below
            // still go to Logger, but this method attaches nothing to receive them.
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger(nameof(TraceLogger)) == null)
                    Logger.AddLogger(nameof(TraceLogger), new TraceLogger());

                if (Logger.FindLogger(nameof(RollingFileLogger)) == null)
                    Logger.AddLogger(nameof(RollingFileLogger), new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(logPath, @"HDX Will_Connector_{timestamp:yyyy_MM_dd}.txt"))));
            }

            Logger.Application = "HDX Will Connector";
            Logger.LogInfo($"Assembly load. Version: {Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.LogInfo($"Operating system version string: {Environment.OSVersion.VersionString}");

            //Clean up any log files older than 30 days.
            try
            {
                // Age comes from file creation time, so files created 30 or more days ago are
                // deleted. The cleanup runs whether or not logging is enabled, and any IO error is
                // logged and swallowed so construction still succeeds.
                var files = Directory.GetFiles(logPath, "HDX Will_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);
                foreach (var file in files) File.Delete(file);
            }
            catch (Exception ex) { Logger.LogError(ex); }
        }

        public string Guid => "7f5780aa-76bb-44a9-901e-dcf7959da392";
        public string ShortName => "HDX Will";
        public string LongName => "HDX Will Willmaster DB";
        
        public Bitmap ToolbarIcon => Resources.Icon;
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.Intraoral, AssetCategory.FullFacePanoramic };

        public void SetLicensingInformation(string additionalInfo)
        { }

        /// <summary>
        /// No null check: a null patient throws NullReferenceException in the log call before
        /// _patient is changed.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");

            _patient = patient;
        }

        /// <summary>
        /// Also empties the modality map, so RequestAssetLoad for any earlier asset throws until a
        /// new metadata run refills it.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo($"ClearPatient.");

            _patient = null;
            lock (_modalityDictionary) _modalityDictionary.Clear();
        }

        /// <summary>
        /// Requires a selected patient. The worker dereferences Patient.Guid, so with none selected
        /// the run fails inside DoWork and ends with MetadataError followed by MetadataComplete.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo($"RequestMetadata.");
            // RunWorkerAsync would itself throw InvalidOperationException on a busy worker;
            // checking first gives a logged warning and a clearer message.
            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning($"Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            // Metadata needs no asset list, so Guids is an empty array rather than null.
            var args = new WorkerArgs { Patient = _patient, Guids = new string[0] };
            _metadataWorker.RunWorkerAsync(args);
        }

        public void CancelMetadataRequest()
        {
            Logger.LogInfo($"CancelMetadataRequest.");
            // CancellationPending is cleared only when the worker is started again, so a second
            // cancel throws even after the first run has finished, until the next request starts.
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning($"Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            _metadataWorker.CancelAsync();
        }

        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

        public void RequestPreviews(string[] guids)
        {
            // A null guids array throws NullReferenceException here, before any worker starts.
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");
            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning($"Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            // Guids are downloaded one by one; if one fails, PreviewError is raised for it and the
            // loop moves on to the next.
            var args = new WorkerArgs { Patient = _patient, Guids = guids };
            _previewWorker.RunWorkerAsync(args);
        }

        public void CancelPreviewsRequest()
        {
            Logger.LogInfo($"CancelPreviewsRequest.");
            if (_previewWorker.CancellationPending)
            {
                Logger.LogWarning($"Preview worker cancellation pending.");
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
                Logger.LogWarning($"Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            // Same flow as previews; only the flag passed to DownloadImage and the result type
            // differ.
            var args = new WorkerArgs { Patient = _patient, Guids = guids };
            _diagnosticWorker.RunWorkerAsync(args);
        }

        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo($"CancelDiagnosticRequest.");
            if (_diagnosticWorker.CancellationPending)
            {
                Logger.LogWarning($"Diagnostic worker cancellation pending.");
                throw new Exception("Diagnostic cancellation is already pending.");
            }

            _diagnosticWorker.CancelAsync();
        }

        public event EventHandler<AssetDiagnostic> DiagnosticReady;
        public event EventHandler<Exception> DiagnosticError;
        public event EventHandler DiagnosticsComplete;
        public event EventHandler DiagnosticsCancelled;

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Runs synchronously on the caller's thread and blocks for up to HdxBridgeTimeout while
        /// polling.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

            using (var hdxHelper = new HdxHelper())
            {
                int modality;
                // The guid must have come from a metadata run since the last ClearPatient;
                // otherwise the indexer throws KeyNotFoundException.
                lock (_modalityDictionary) modality = _modalityDictionary[guid];
                // Only modality value 1 opens the asset in the 3D viewer by patient and file name;
                // every other modality just registers the selected patient.
                if (modality != 1)
                    hdxHelper.RegisterPatient(_patient);
                else
                    hdxHelper.Open3DViewer(_patient.Guid, guid);

                // Sleeps before the first check, so even an instant command costs at least 25 ms;
                // the loop stops at the first poll that reports no command in progress.
                for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!hdxHelper.IsCommandProcessing()) break;
                }

                // Polls once more after the loop; a command still processing here means the whole
                // timeout has passed. The exception reaches the caller, and the using block still
                // disposes the helper.
                if (hdxHelper.IsCommandProcessing())
                {
                    throw new Exception("Hdx command timeout!");
                }
            }
        }

        /// <summary>
        /// The steps run strictly in sequence: acquisition begins only after registration has
        /// finished. Each wait has its own full timeout, so the call can block for about twice
        /// HdxBridgeTimeout. It uses the patient argument, not the one from SelectPatient.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

            using (var hdxHelper = new HdxHelper())
            {
                hdxHelper.RegisterPatient(patient);

                for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!hdxHelper.IsCommandProcessing()) break;
                }

                if (hdxHelper.IsCommandProcessing())
                {
                    throw new Exception("Register patient timeout!");
                }

                hdxHelper.BeginAcquisition(patient, request);

                for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!hdxHelper.IsCommandProcessing()) break;
                }

                if (hdxHelper.IsCommandProcessing())
                {
                    throw new Exception("Begin acquisition timeout!");
                }
            }
        }

        /// <summary>
        /// Only registers the given patient and waits; as in the other synchronous requests, a
        /// timeout reaches the caller as an exception.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

            using (var hdxHelper = new HdxHelper())
            {
                hdxHelper.RegisterPatient(patient);

                for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (!hdxHelper.IsCommandProcessing()) break;
                }

                if (hdxHelper.IsCommandProcessing())
                {
                    throw new Exception("Register patient timeout!");
                }
            }
        }

        public UserControl GetSettingsControl()
        {
            return null;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Issues one search and waits for it, then reads the result
        /// list through the static ReadImageInfo after the helper has been disposed.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            using (var hdxHelper = new HdxHelper())
            {
                hdxHelper.SearchImages(args.Patient.Guid);

                for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    // Cancellation is checked on every poll, so a cancel takes effect within about
                    // 25 ms instead of waiting for the search to finish.
                    if (_metadataWorker.CancellationPending || !hdxHelper.IsCommandProcessing()) break;
                }

                // Cancel wins over timeout: when both hold, the run reports cancelled instead of
                // throwing.
                if (_metadataWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Throwing here makes BackgroundWorker put the exception in RunWorkerCompleted's
                // Error with Cancelled false, so MetadataError is followed by MetadataComplete.
                if (hdxHelper.IsCommandProcessing())
                {
                    throw new Exception("SearchImages timeout!");
                }
            }

            var images = HdxHelper.ReadImageInfo();
            foreach (var image in images)
            {
                // A cancel between images stops the loop; the check after the loop then marks the
                // run cancelled.
                if (_metadataWorker.CancellationPending)
                    break;

                // Errors are per image: a failing image raises MetadataError for itself, and the
                // remaining images are still processed.
                try
                {
                    // StudyDate and StudyTime are joined with a semicolon and must exactly match
                    // month-day-year and 24-hour time, or ParseExact throws a FormatException that
                    // the catch below reports. The parsed value has no kind, so ToUniversalTime
                    // treats it as local time.
                    var asset = new AssetMetadata
                    {
                        Guid = image.FileName,
                        Categories = new[] { HdxHelper.HdxModalityToAssetCategory(image.Modality) },
                        AcquisitionDate = DateTime.ParseExact($"{image.StudyDate};{image.StudyTime}",
                            "MM-dd-yyyy;HH:mm:ss", CultureInfo.InvariantCulture).ToUniversalTime(),
                        IsAssetViewset = false,
                        IsDiagnosticAvailable = true,
                        DiagnosticFormat = Automator.Connector.DataFormat.Jpg,
                        ToothNumbers = new int[0],
                    };
                    
                    //hack: no diagnostic for pan/combo
                    if (asset.Categories[0] == AssetCategory.Panoramic || asset.Categories[0] == AssetCategory.FullFacePanoramic)
                        asset.IsDiagnosticAvailable = false;

                    // Keeps the first modality seen for a file name; later duplicates do not
                    // overwrite it, and only ClearPatient empties the map.
                    lock (_modalityDictionary)
                        if (!_modalityDictionary.ContainsKey(image.FileName))
                            _modalityDictionary.Add(image.FileName, (int)image.Modality);

                    // The percentage is unused; UserState carries either an AssetMetadata or an
                    // Exception, and the ProgressChanged handler tells them apart by type.
                    _metadataWorker.ReportProgress(0, asset);
                }
                catch (Exception exception)
                {
                    Logger.LogError($"Error retrieving metadata asset: {image.FileName}");
                    _metadataWorker.ReportProgress(0, exception);
                }
            }

            // Also catches a cancel that arrived after the last image, so the run ends as
            // cancelled rather than complete.
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the starting thread when that thread has a
        /// synchronization context, such as a Windows Forms UI thread, and otherwise on a pool
        /// thread.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;
            if (exception != null)
            {
                Logger.LogError(exception);
                MetadataError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo("MetadataReady.");
            MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
        }

        /// <summary>
        /// A run that threw reports its error and then also raises MetadataComplete, because
        /// Cancelled is false after an exception; a cancelled run raises only MetadataCancelled.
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
                return;
            }

            Logger.LogInfo("MetadataComplete.");
            MetadataComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each guid gets its own HdxHelper and wait, so a timeout on one image is reported for
        /// that guid alone and the next guid is still tried.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            foreach (var guid in args.Guids)
            {
                if (_previewWorker.CancellationPending)
                    break;

                try
                {
                    string filePath;
                    using (var hdxHelper = new HdxHelper())
                    {
                        // Called with false here and with true by the diagnostic worker; the
                        // returned path is read only after the command stops processing.
                        filePath = hdxHelper.DownloadImage(args.Patient.Guid, guid, false);

                        for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                        {
                            Thread.Sleep(CommandSleepTime);
                            if (_previewWorker.CancellationPending || !hdxHelper.IsCommandProcessing()) break;
                        }

                        // Returning here ends the run at once as cancelled and skips the remaining
                        // guids.
                        if (_previewWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (hdxHelper.IsCommandProcessing())
                        {
                            throw new Exception("DownloadImage timeout!");
                        }
                    }

                    // If no file exists at the returned path, the same name with a .jpg extension
                    // is tried; a failure to load either one is caught below and reported for this
                    // guid.
                    if (!File.Exists(filePath))
                        filePath = Path.ChangeExtension(filePath, ".jpg");

                    var preview = new AssetPreview
                    {
                        Guid = guid,
                        AssetRects = null,
                        PreviewImage = BitmapUtility.LoadBitmapFromFile(filePath),
                    };
                    // Removes the downloaded file after loading; if loading threw, this line is
                    // skipped and the file stays on disk.
                    File.Delete(filePath);

                    // Reports through the same object-or-exception scheme as the metadata worker.
                    _previewWorker.ReportProgress(0, preview);
                }
                catch (Exception exception)
                {
                    Logger.LogError($"Error retrieving preview: {guid}");
                    _previewWorker.ReportProgress(0, exception);
                }
            }

            // Also marks the run cancelled when the cancel arrived after the last guid.
            if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Exceptions from single guids arrive here and raise PreviewError without ending the run.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;
            if (exception != null)
            {
                Logger.LogError(exception);
                PreviewError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo("PreviewReady.");
            PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
        }

        /// <summary>
        /// Same ordering as the metadata handler: Error first, then Complete, unless the run was
        /// cancelled.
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
                return;
            }

            Logger.LogInfo($"PreviewsComplete.");
            PreviewsComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors the preview worker except for the true flag on DownloadImage and the result
        /// type, so changes to the wait or file handling usually belong in both.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            foreach (var guid in args.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                    break;

                try
                {
                    string filePath;
                    using (var hdxHelper = new HdxHelper())
                    {
                        filePath = hdxHelper.DownloadImage(args.Patient.Guid, guid, true);

                        for (var i = 0; i <= ConnectorSettings.HdxBridgeTimeout; i += CommandSleepTime)
                        {
                            Thread.Sleep(CommandSleepTime);
                            if (_diagnosticWorker.CancellationPending || !hdxHelper.IsCommandProcessing()) break;
                        }

                        if (_diagnosticWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (hdxHelper.IsCommandProcessing())
                        {
                            throw new Exception("DownloadImage timeout!");
                        }
                    }

                    // Same .jpg fallback as the preview worker.
                    if (!File.Exists(filePath))
                        filePath = Path.ChangeExtension(filePath, ".jpg");

                    var diagnostic = new AssetDiagnostic
                    {
                        Guid = guid,
                        DiagnosticImage = BitmapUtility.LoadBitmapFromFile(filePath),
                    };
                    // As with previews, the file stays on disk if loading threw.
                    File.Delete(filePath);

                    _diagnosticWorker.ReportProgress(0, diagnostic);
                }
                catch (Exception exception)
                {
                    Logger.LogError($"Error retrieving diagnostic: {guid}");
                    _diagnosticWorker.ReportProgress(0, exception);
                }
            }

            // Catches a cancel that arrived after the last guid.
            if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Exceptions from single guids raise DiagnosticError here and do not end the run.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;
            if (exception != null)
            {
                Logger.LogError(exception);
                DiagnosticError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo("DiagnosticReady");
            DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
        }

        /// <summary>
        /// An exception thrown from DoWork raises DiagnosticError and then DiagnosticsComplete; a
        /// cancelled run raises only DiagnosticsCancelled.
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
                Logger.LogInfo($"DiagnosticsCancelled.");
                DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }

            Logger.LogInfo($"DiagnosticsComplete.");
            DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Snapshot handed to RunWorkerAsync, so the workers never read _patient directly.
        /// </summary>
        class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }
    }

    /// <summary>
    /// Each property get calls IniSettingsUtility.ReadPropertyValue and each set calls
    /// WritePropertyValue, so this class caches no value, and every wait loop reads the timeout
    /// when it runs.
    /// </summary>
    public static class ConnectorSettings
    {
        private static string IniFilename => "HDX Will Connector.ini";

        [SettingSection("General")]
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public static bool EnableLogging
        {
            // The cast requires the utility to return a boxed bool; any other type throws
            // InvalidCastException.
            get { return (bool)ReadPropertyValue(nameof(EnableLogging)); }
            set { WritePropertyValue(nameof(EnableLogging), value); }
        }

        /// <summary>
        /// In milliseconds, as the wait loops step by 25 with 25 ms sleeps; a value of 0 still
        /// gives one 25 ms sleep before the timeout check.
        /// </summary>
        [SettingSection("General")]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public static int HdxBridgeTimeout
        {
            get { return (int)ReadPropertyValue(nameof(HdxBridgeTimeout)); }
            set { WritePropertyValue(nameof(HdxBridgeTimeout), value); }
        }

        [SettingSection("General")]
        [global::System.Configuration.DefaultSettingValueAttribute(@"C:\Will-Master\HDXBridge.exe")]
        public static string HdxBridgePath
        {
            get { return (string)ReadPropertyValue(nameof(HdxBridgePath)); }
            set { WritePropertyValue(nameof(HdxBridgePath), value); }
        }

        /// <summary>
        /// Keys come from nameof, so renaming a property also changes the name passed to the
        /// utility.
        /// </summary>
        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }
    }
}
