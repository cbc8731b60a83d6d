using System;
using Automator.Connector;
using BitFactory.Logging;
using System.ComponentModel;
using System.Linq;
using Automator.Utility;
using System.Collections.Generic;
using Automator.SIDEXISConnector.SidexisLink;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.IO;
using Patient = Automator.Connector.Patient;

namespace Automator.SIDEXISConnector
{
    public class Connector : IConnector
    {
        #region Constants

        /// <summary>
        /// Used to sleep the thread when polling for SidexisLink command completion.
        /// </summary>
        private const int CommandSleepTime = 25;

        #endregion
        #region Fields

        /// <summary>
        /// Used to synchronize access to <see cref="_mediaInfos"/>.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Used to figure out what <see cref="Patient"/> an incoming new image is associated with.
        /// </summary>
        private Patient _patient;

        /// <summary>
        /// Holds the last known media info array as determined by the polling mechanism. Needed so that when a
        /// preview is requested, guid to index/page size mapping can be done.
        /// </summary>
        private MediaInfo[] _mediaInfos;

        /// <summary>
        /// Polls the mailbox folder at the configured interval to check for new images. This is needed as a publishing
        /// mechanism for new images acquired without Automator.
        /// </summary>
        private System.Threading.Timer _mailboxTimer;

        /// <summary>
        /// Wrapper for <see cref="_mediaInfos"/> so that locked access can be granted.
        /// </summary>
        private MediaInfo[] MediaInfos { get { lock (_locker) return _mediaInfos; } set { lock (_locker) _mediaInfos = value; } }

        /// <summary>
        /// Stores the last time any new acquisition was detected. Required because Sidexis writes out all image
        /// notifications in a mailbox pattern, so event notification should not send if there was a non-Automator
        /// initiated acquisition a short while before.
        /// </summary>
        private DateTime _lastAcquisitionNotificationEventTime = DateTime.MinValue;

        /// <summary>
        /// Dictionary of async process order number and request.Guid pairs. Needed so that when an acquisition is
        /// complete, the Guid can be included in the AcquisitionOccurred event (as the Guid of the request).
        /// </summary>
        private readonly Dictionary<string, string> _acquisitionOrders = new Dictionary<string, string>();

        /// <summary>
        /// Holds members of this type that act as a wrapper for asychronous operations.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        /// <summary>
        /// Background worker. Used to perform potentially blocking/expensive asynchronous operations.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Background worker. Used to perform potentially blocking/expensive asynchronous operations.
        /// </summary>
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Background worker. Used to perform potentially blocking/expensive asynchronous operations.
        /// </summary>
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Centralized type for logging.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Connector()
        {
            _metadataWorker.DoWork += _metadataWorker_DoWork;
            _metadataWorker.ProgressChanged += _metadataWorker_ProgressChanged;
            _metadataWorker.RunWorkerCompleted += _metadataWorker_RunWorkerCompleted;

            // The preview strategy is chosen once, at construction. Changing the setting later has
            // no effect on an existing Connector.
            if (ConnectorSettings.BatchPreviewRetrieval)
                _previewWorker.DoWork += _previewWorker_DoWorkBatch;
            else
                _previewWorker.DoWork += _previewWorker_DoWorkOneByOne;
            _previewWorker.ProgressChanged += _previewWorker_ProgressChanged;
            _previewWorker.RunWorkerCompleted += _previewWorker_RunWorkerCompleted;

            _diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
            _diagnosticWorker.ProgressChanged += _diagnosticWorker_ProgressChanged;
            _diagnosticWorker.RunWorkerCompleted += _diagnosticWorker_RunWorkerCompleted;

            ConfigureLogging();
        }

        /// <summary>
        /// Because logging cannot be initialized in the static constructor, it is here instead.
        /// </summary>
        private void ConfigureLogging()
        {
            var appDataPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                // Construct-add each one if it does not already exist.
                if (Logger.FindLogger("TraceLogger") is null)
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                // Logger is static, so these checks stop a second Connector from adding the same
                // loggers again.
                if (Logger.FindLogger("RollingFileLogger") is null)
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(appDataPath, "Sidexis_Connector_{timestamp:yyyy_MM_dd}.txt"))));
            }

            // Initial logging AFTER it is at least configured enough to avoid NPEs.
            Logger.Application = "Sidexis Connector";
            Logger.LogInfo($"Assembly load. Version: {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.LogInfo($"Operating system version string: {Environment.OSVersion.VersionString}");

            // Delete any log files older than 30 days.
            try
            {
                var logFiles = Directory.GetFiles(appDataPath, "Sidexis_Connector_*.txt");
                // Age is taken from the file creation time, so the date in a file's name plays no
                // part in deciding which files are removed.
                foreach (var logfile in logFiles.Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30.0))
                    File.Delete(logfile);
            }
            catch (Exception ex)
            {
                // A failure during log cleanup is only logged, so construction can continue.
                Logger.LogError(ex);
            }
        }

        #endregion
        #region IConnector Members

        /// <summary>
        /// Unique guid for the connector. Needed so that Automator can tell which connector it is
        /// communicating with.
        /// </summary>
        public string Guid => "95db4056-4311-41b5-b8df-13a80a73f05c";

        /// <summary>
        /// Short non-marketing name for this connector.
        /// </summary>
        public string ShortName => "SIDEXIS";

        /// <summary>
        /// Long marketing name for this connector.
        /// </summary>
        public string LongName => "Sidexis 4";

        /// <summary>
        /// The icon used for this connector in the Automator toolbar area.
        /// </summary>
        public Bitmap ToolbarIcon => Properties.Resources.SIDEXIS;

        /// <summary>
        /// Categories that SlidaHelper.WriteX turns into an acquisition order.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralXray, AssetCategory.ExtraoralXray, AssetCategory.IntraoralColor, AssetCategory.Other, AssetCategory.ExtraoralColor, AssetCategory.ThreeDeeVolume };

        /// <summary>
        /// Method that can be used to pass in additional licensing information.
        /// </summary>
        public void SetLicensingInformation(string additionalInfo) { }

        /// <summary>
        /// Method that is called whenever a new patient card is detected. Since the acquisition application's
        /// acquisition screens will vary, some will be per patient, to be re-setup each time. This method will
        /// be called each time that setup call must be made.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");

            _patient = patient;

            // The previous timer is disposed before a new one is made, so only one polling timer
            // is active for the current patient.
            _mailboxTimer?.Dispose();
            // A period of -1 makes the timer fire once. The tick handler re-arms it each time.
            _mailboxTimer = new System.Threading.Timer(_mailboxTimer_Tick, null, ConnectorSettings.SmartImageMailboxPollInterval, -1);
        }

        /// <summary>
        /// Whenever no patient is currently active, Automator will call this method to
        /// put the acquisition application into the proper idle state/mode.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");

            _mailboxTimer?.Dispose();
            _patient = null;
            // MediaInfos is cleared here, so RequestAssetLoad and the preview workers need a new
            // metadata request before guids can be looked up again.
            MediaInfos = null;
            _acquisitionOrders.Clear();
            _lastAcquisitionNotificationEventTime = DateTime.MinValue;
        }

        /// <summary>
        /// Called by Automator whenever the connector returned true from HasMetadataCapability and Automator
        /// needs to know information about the current patient's records.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            // Metadata always covers the patient that was selected when the request started. A
            // null patient makes the worker fail when it reads the guid.
            _metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[0] });
        }

        /// <summary>
        /// Called by Automator whenever the current patient is changing or the connector has ended.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");

            // Calling this a second time before the worker stops throws. Calling it when no work
            // is running sets no flag and does not throw.
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            _metadataWorker.CancelAsync();
        }

        /// <summary>
        /// Reports back a row of metadata corresponding to a request sent with RequestMetadata.
        /// </summary>
        public event EventHandler<AssetMetadata> MetadataReady;

        /// <summary>
        /// Reports errors resulting from calls to RequestMetadata.
        /// </summary>
        public event EventHandler<Exception> MetadataError;

        /// <summary>
        /// Signals when all metadata requested in the most recent request has been provided with
        /// the MetadataReady event.
        /// </summary>
        public event EventHandler MetadataComplete;

        /// <summary>
        /// Signals when any work in process with respect to metadata has been cancelled.
        /// </summary>
        public event EventHandler MetadataCancelled;

        /// <summary>
        /// Called by Automator whenever the connector returned true from HasPreviewCapability and Automator
        /// needs preview images for the specified records.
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

        /// <summary>
        /// Called by Automator whenever the current patient is changing or the connector has ended.
        /// </summary>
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

        /// <summary>
        /// Reports back a preview image corresponding to a request sent with RequestPreviews.
        /// </summary>
        public event EventHandler<AssetPreview> PreviewReady;

        /// <summary>
        /// Reports errors resulting from calls to RequestPreviews.
        /// </summary>
        public event EventHandler<Exception> PreviewError;

        /// <summary>
        /// Signals when all previews requested in the most recent request has been provided with
        /// the PreviewReady event.
        /// </summary>
        public event EventHandler PreviewsComplete;

        /// <summary>
        /// Signals when any work in process with respect to previews has been cancelled.
        /// </summary>
        public event EventHandler PreviewsCancelled;

        /// <summary>
        /// Called by Automator whenever the connector returned true from HasDiagnosticCapability and Automator
        /// needs diagnostic images for the specified records.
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

        /// <summary>
        /// Called by Automator whenever the current patient is changing or the connector has ended.
        /// </summary>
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

        /// <summary>
        /// Reports back a diagnostic image corresponding to a request sent with RequestDiagnostics.
        /// </summary>
        public event EventHandler<AssetDiagnostic> DiagnosticReady;

        /// <summary>
        /// Reports errors resulting from calls to RequestDiagnostics.
        /// </summary>
        public event EventHandler<Exception> DiagnosticError;

        /// <summary>
        /// Signals when all diagnostics requested in the most recent request has been provided with
        /// the DiagnosticReady event.
        /// </summary>
        public event EventHandler DiagnosticsComplete;

        /// <summary>
        /// Signals when any work in process with respect to diagnostics has been cancelled.
        /// </summary>
        public event EventHandler DiagnosticsCancelled;

        /// <summary>
        /// Called by Automator when it has received user input indicating that it would like
        /// the connected application to load the specified image. 
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

            // If MediaInfos is null because metadata was never requested, or because ClearPatient
            // ran, this line throws before the explicit not-found check below.
            var mediaInfo = MediaInfos.FirstOrDefault(m => m.Id == guid);
            if (mediaInfo == null)
            {
                Logger.LogError("No matching MediaInfo object was found.");
                throw new Exception("MediaInfo could not be found.");
            }

            try
            {
                SlidaHelper.WriteN(_patient);
                // The image is selected by its ImageNumber from the last metadata list, not by its
                // guid.
                SlidaHelper.WriteA(_patient, mediaInfo.ImageNumber.ToString(CultureInfo.InvariantCulture));
                SlidaHelper.ActivateSidexis();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in SlidaHelper.");
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Request that the connector take an image acquisition.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

            try
            {
                SlidaHelper.WriteN(patient);
                var orderno = SlidaHelper.WriteX(patient, request);
                // The value "0" is written here as it is on the integration path.
                SlidaHelper.WriteA(patient, "0");
                SlidaHelper.ActivateSidexis();
                // The order is recorded only after Sidexis is activated. Add throws if the same
                // order number is recorded twice, and that exception is logged and rethrown like a
                // SlidaHelper failure.
                _acquisitionOrders.Add(orderno, request.Guid);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in SlidaHelper.");
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Raised by the connecting application to signal that a new acquisition has occurred.
        /// </summary>
        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Called by Automator whenever a new acquisition is expecting to occur or acquisitions are
        /// no longer expected.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration.");

            try
            {
                SlidaHelper.WriteN(patient);
                SlidaHelper.WriteA(patient, "0");
                SlidaHelper.ActivateSidexis();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in SlidaHelper.");
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a Winforms user control. This user control will provide the user interface for configuration of this
        /// connector with respect to its currently connected application.
        /// </summary>
        public System.Windows.Forms.UserControl GetSettingsControl() => new SettingsControl();

        #endregion
        #region Background Workers

        /// <summary>
        /// Async processing for requesting metadata for all recent images.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            GetMediaInfoListResponse response;

            using (var sidexis = new SidexisLinkHelper())
            {
                var infoCommand = new GetMediaInfoListCommand
                {
                    IncludePreviews = false,
                    PageIndex = 0,
                    PageSize = 0,
                    PatientCardId = GuidToCard(args.Patient.Guid),
                    PreviewMode = "IncludeAll"
                };

                sidexis.RunCommand(infoCommand);
                // The wait is measured by counting sleep steps of CommandSleepTime. Example: a
                // SidexisLinkTimeout of 1000 allows about 41 sleeps of 25 ms. Real elapsed time
                // can run longer, because each IsCommandProcessing check also takes time.
                for (var i = 0; i <= ConnectorSettings.SidexisLinkTimeout; i += CommandSleepTime)
                {
                    System.Threading.Thread.Sleep(CommandSleepTime);
                    if (_metadataWorker.CancellationPending || !sidexis.IsCommandProcessing())
                        break;
                }

                if (_metadataWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // The command is still running after the last sleep, so this is treated as a
                // timeout. A cancellation that happened during the wait has already returned
                // through the check above.
                if (sidexis.IsCommandProcessing())
                    throw new Exception("GetMediaInfoListCommand timeout!");

                response = sidexis.GetCommandResponse<GetMediaInfoListResponse>();
            }

            // A 204 status leaves MediaInfos at its earlier value and still ends in
            // MetadataComplete.
            if (response.Status.Code == 204)
                return; // Treat as success, no data for this patient.

            if (response.Status.Code != 200)
                throw new Exception($"GetMediaInfoListCommand error. Code: {response.Status.Code} Message: {response.Status.Message}");

            // MediaInfos is stored before any rows are reported. Preview requests and asset loads
            // look up guids by their position in this array, so it must stay in the same order the
            // service returns.
            MediaInfos = response.MediaInfos;
            foreach (var info in response.MediaInfos)
            {
                if (_metadataWorker.CancellationPending)
                    break;

                try
                {
                    AssetMetadata metadata;

                    // Only intraoral viewsets with members are reported as viewsets. Their member
                    // ids are deduplicated and keep the order in which they first appear.
                    if (info.Descriptor.LogicalName == "Viewset.XRay2D.Intraoral" && info.ViewsetMembers != null)
                    {
                        metadata = new AssetMetadata
                        {
                            Guid = info.Id,
                            Categories = new[] { info.Descriptor.ToAssetCategory() },
                            AcquisitionDate = DateTime.Parse(info.CreationTimeStamp),
                            IsAssetViewset = true,
                            AssetGuids = info.ViewsetMembers.Distinct().ToArray(),
                            IsDiagnosticAvailable = info.Descriptor.IsDiagnosticAvailable()
                        };
                    }
                    else
                    {
                        metadata = new AssetMetadata
                        {
                            Guid = info.Id,
                            Categories = new[] { info.Descriptor.ToAssetCategory() },
                            AcquisitionDate = DateTime.Parse(info.CreationTimeStamp),
                            IsAssetViewset = false,
                            AssetGuids = null,
                            IsDiagnosticAvailable = info.Descriptor.IsDiagnosticAvailable()
                        };
                    }

                    metadata.DiagnosticFormat = metadata.IsDiagnosticAvailable ? DataFormat.Bitmap : DataFormat.None;
                    // DateTime.Parse reads the timestamp using the current culture, and the result
                    // is then converted to UTC.
                    metadata.AcquisitionDate = metadata.AcquisitionDate.ToUniversalTime();
                    var toothNumbers = new List<int>();
                    // Only anatomic regions that parse as integers count as tooth numbers. Any
                    // other region is skipped silently, so the tooth list can be empty.
                    foreach (var anatomicRegion in info.AnatomicRegions)
                        if (int.TryParse(anatomicRegion, out var toothNumber))
                            toothNumbers.Add(toothNumber);
                    metadata.ToothNumbers = toothNumbers.ToArray();

                    _metadataWorker.ReportProgress(0, metadata);
                }
                catch (Exception ex)
                {
                    // A failure on one entry is reported through MetadataError without stopping
                    // the loop, so the remaining entries are still reported.
                    _metadataWorker.ReportProgress(0, ex);
                }
            }

            if (_metadataWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Reports back progress for metadata requests.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                MetadataError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo($"MetadataReady.");
                MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
            }
        }

        /// <summary>
        /// Reports back metadata worker status on completion.
        /// </summary>
        private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error is reported first, and then either MetadataCancelled or MetadataComplete is
            // raised. This means a failed run still signals completion after its error.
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
        /// Async processing for requesting previews.
        /// </summary>
        private void _previewWorker_DoWorkBatch(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            var mediaInfos = MediaInfos;

            // Determine the minimum and maximum known indices for the requested guids so we can bound our preview request.
            var minimum = int.MaxValue;
            var maximum = int.MinValue;
            foreach (var guid in args.Guids)
            {
                // The index is the position in the last metadata list, so previews only line up
                // while that list is unchanged. First throws when a guid is not in the list, and a
                // null MediaInfos throws as well. In this batch path both failures end the whole
                // request through the completed handler.
                var i = Array.IndexOf(mediaInfos, mediaInfos.First(m => m.Id == guid));
                if (i < minimum) minimum = i;
                if (i > maximum) maximum = i;
            }
            // This is the number of list positions between the lowest and highest requested
            // entries, both included. It is the smallest page size that could cover all of them.
            var total = maximum - minimum + 1;

            // Determine the number of pages and page size we need to ensure we have the minimum and maximum included. This may
            // not be the strictly minimal parameters, but this is acceptable to reduce the amount of processing overhead.
            var pageSize = 0;
            var pageIndex = 0;
            // Page size grows from the span width until a single page starting at pageIndex * i
            // also reaches maximum. Example with minimum 5 and maximum 7: total is 3, and i = 3
            // gives pageIndex 1, covering indices 3 to 5, which misses 7. Then i = 4 gives
            // pageIndex 1, covering 4 to 7, so pageSize becomes 4.
            for (var i = total; i <= mediaInfos.Length; ++i)
            {
                pageIndex = minimum / i;
                if ((pageIndex + 1) * i > maximum)
                {
                    pageSize = i;
                    break;
                }
            }
            // When the chosen page is the whole list, the request becomes index 0 and size 0, the
            // same form the metadata request uses to fetch everything. If no size fits, pageSize
            // stays 0 and pageIndex keeps its last value.
            if (pageSize == mediaInfos.Length)
            {
                pageIndex = 0;
                pageSize = 0;
            }
            var response = GetPreviews(pageIndex, pageSize, args.Patient.Guid);

            // A null list means no reply was received. Each requested guid is then answered with
            // an empty preview, so the caller gets exactly one result per guid.
            if (response.MediaInfos == null)
            {
                foreach (var guid in args.Guids)
                    _previewWorker.ReportProgress(0, new AssetPreview { Guid = guid });
            }
            else
            {
                foreach (var info in response.MediaInfos)
                {
                    if (_previewWorker.CancellationPending)
                        break;

                    var preview = LoadPreviewFile(info);
                    // A preview file that fails to load is reported as an empty preview instead of
                    // an error.
                    _previewWorker.ReportProgress(0, preview ?? new AssetPreview { Guid = info.Id });
                }
                // Preview files are deleted only after every entry has been loaded or skipped
                // because of cancellation.
                DeletePreviewFiles(response.MediaInfos);
            }
            if (_previewWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Async processing for requesting previews. One by one.
        /// </summary>
        private void _previewWorker_DoWorkOneByOne(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            var mediaInfos = MediaInfos;

            foreach (var guid in args.Guids)
            {
                try
                {
                    // The position in the last metadata list becomes the page index with a page
                    // size of 1. This assumes the service orders its pages the same way as that
                    // list.
                    var index = Array.IndexOf(mediaInfos, mediaInfos.First(m => m.Id == guid));
                    var pageSize = 1;

                    var response = GetPreviews(index, pageSize, args.Patient.Guid);

                    if (response.MediaInfos == null)
                    {
                        _previewWorker.ReportProgress(0, new AssetPreview { Guid = guid });
                    }
                    else
                    {
                        foreach (var info in response.MediaInfos)
                        {
                            if (_previewWorker.CancellationPending)
                                break;

                            var preview = LoadPreviewFile(info);
                            _previewWorker.ReportProgress(0, preview ?? new AssetPreview { Guid = info.Id });
                        }
                        DeletePreviewFiles(response.MediaInfos);
                    }
                }
                catch (Exception ex)
                {
                    _previewWorker.ReportProgress(0, ex);
                }
            }

            if (_previewWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Retrieves the previews requested.
        /// </summary>
        private GetMediaInfoListResponse GetPreviews(int pageIndex, int pageSize, string patientGuid)
        {
            DateTime startTime = DateTime.Now;
            // This empty response is what callers get back when cancellation or a command timeout
            // happens before any reply arrives. Both preview workers check its MediaInfos for
            // null.
            GetMediaInfoListResponse response = new GetMediaInfoListResponse();

            // In case we are only requesting some previews, some of the media info objects might not have preview paths. This
            // loop ensures this condition is resolved before returning our results.
            do
            {
                if (_previewWorker.CancellationPending)
                    break;

                using (var sidexis = new SidexisLinkHelper())
                {
                    var infoCommand = new GetMediaInfoListCommand
                    {
                        IncludePreviews = true,
                        PageIndex = pageIndex,
                        PageSize = pageSize,
                        PatientCardId = GuidToCard(patientGuid),
                        PreviewMode = "IncludeAll"
                    };

                    sidexis.RunCommand(infoCommand);
                    for (var i = 0; i <= ConnectorSettings.SidexisLinkTimeout; i += CommandSleepTime)
                    {
                        System.Threading.Thread.Sleep(CommandSleepTime);
                        if (_previewWorker.CancellationPending || !sidexis.IsCommandProcessing())
                            break;
                    }

                    if (_previewWorker.CancellationPending)
                        break;

                    if (sidexis.IsCommandProcessing())
                    {
                        Logger.LogError("GetMediaInfoListCommand timeout!");
                        break;
                    }

                    response = sidexis.GetCommandResponse<GetMediaInfoListResponse>();
                }

                // Any code other than 200 ends the retry loop with an exception, including 204,
                // which the metadata worker accepts as an empty result.
                if (response.Status.Code != 200)
                    throw new Exception($"GetMediaInfoListCommand error. Code: {response.Status.Code} Message: {response.Status.Message}");

                // While there are one or more preview path null then keep making requests until this resolves or we time out.
            } while (response.MediaInfos.Any(m => string.IsNullOrEmpty(m.PreviewUri))
                && (DateTime.Now - startTime) < TimeSpan.FromMilliseconds(ConnectorSettings.SidexisLinkTimeout));

            return response;
        }

        /// <summary>
        /// Attempts to load an ImageFile from last used preview path.
        /// </summary>
        private AssetPreview LoadPreviewFile(MediaInfo mediaInfo)
        {
            AssetPreview preview = null;

            try
            {
                preview = new AssetPreview
                {
                    Guid = mediaInfo.Id,
                    PreviewImage = BitmapUtility.LoadBitmapFromFile(mediaInfo.PreviewUri),
                    AssetRects = null
                };
            }
            catch (Exception ex)
            {
                Logger.LogError($"Error loading preview guid: {mediaInfo.Id}, Message: {ex.Message}");
            }

            return preview;
        }

        /// <summary>
        /// Attempts to delete the previews needed. Suppresses exceptions because of any small number of non-cleaned up previews
        /// presents only a housekeeping issue.
        /// </summary>
        private void DeletePreviewFiles(MediaInfo[] mediaInfos)
        {
            foreach (var info in mediaInfos)
            {
                try
                {
                    if (System.IO.File.Exists(info.PreviewUri))
                        System.IO.File.Delete(info.PreviewUri);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error deleting preview uri: {info.PreviewUri} Message: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Reports back progress for preview requests.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo($"PreviewReady.");
                PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
            }
        }

        /// <summary>
        /// Reports back preview worker status on completion.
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
        /// Async processing for requesting diagnostics.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            string patientId = null;
            using (var sidexis = new SidexisLinkHelper())
            {
                var patientCommand = new GetPatientListCommand
                {
                    PageSize = 0,
                    PageIndex = 0,
                    CardId = GuidToCard(args.Patient.Guid)
                };

                // There is no such thing as get by id pattern in the sidexis api... must use this brute force approach.
                sidexis.RunCommand(patientCommand);
                for (var i = 0; i <= ConnectorSettings.SidexisLinkTimeout; i += CommandSleepTime)
                {
                    Thread.Sleep(CommandSleepTime);
                    if (_diagnosticWorker.CancellationPending || !sidexis.IsCommandProcessing())
                        break;
                }

                if (_diagnosticWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (sidexis.IsCommandProcessing())
                    throw new Exception("GetPatientListCommand timeout!");

                var response = sidexis.GetCommandResponse<GetPatientListResponse>();
                if (response.Status.Code != 200)
                    throw new Exception($"GetPatientListCommand error. Code: {response.Status.Code} Message: {response.Status.Message}");

                // The patient list is filtered by card id on the client as well, and the first
                // match supplies the id that Get2DImageCommand needs.
                var patient = response.Patients.FirstOrDefault(p => p.CardId == GuidToCard(args.Patient.Guid));
                if (patient != null)
                    patientId = patient.Id;
            }

            // Without a patient id, no images are fetched, and the failure reaches DiagnosticError
            // through the completed handler.
            if (string.IsNullOrEmpty(patientId))
                throw new Exception("Patient Id could not be retrieved.");

            foreach (var guid in args.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                    break;

                try
                {
                    Get2DImageResponse response;

                    using (var sidexis = new SidexisLinkHelper())
                    {
                        var diagnosticCommand = new Get2DImageCommand
                        {
                            PatientId = patientId,
                            MediaId = guid
                        };

                        sidexis.RunCommand(diagnosticCommand);
                        for (var i = 0; i <= ConnectorSettings.SidexisLinkTimeout; i += CommandSleepTime)
                        {
                            Thread.Sleep(CommandSleepTime);
                            if (_diagnosticWorker.CancellationPending || !sidexis.IsCommandProcessing())
                                break;
                        }

                        // A cancellation during one image's wait ends the whole worker at once.
                        // The files of images already loaded have been deleted by then.
                        if (_diagnosticWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (sidexis.IsCommandProcessing())
                            throw new Exception("Get2DImageCommand timeout!");

                        response = sidexis.GetCommandResponse<Get2DImageResponse>();
                    }

                    if (response.Status.Code != 200)
                        throw new Exception($"Get2DImageCommand error. Code: {response.Status.Code} Message: {response.Status.Message}");

                    AssetDiagnostic diagnostic = null;
                    try
                    {
                        diagnostic = new AssetDiagnostic
                        {
                            Guid = guid,
                            DiagnosticImage = BitmapUtility.LoadBitmapFromFile(response.Uri)
                        };
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError($"Error loading diagnostic guid: {guid}, Message: {ex.Message}");
                    }
                    // An image file that fails to load is reported as an empty diagnostic, not as
                    // an error.
                    _diagnosticWorker.ReportProgress(0, diagnostic ?? new AssetDiagnostic { Guid = guid });

                    // Make a best effort to clean up the file after it has been loaded.
                    try
                    {
                        if (System.IO.File.Exists(response.Uri))
                            System.IO.File.Delete(response.Uri);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError($"Error deleting image uri: {response.Uri} Message: {ex.Message}");
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one guid is reported through DiagnosticError, and the remaining
                    // guids are still fetched.
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }

            if (_diagnosticWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Reports back progress for diagnostic requests.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception ex)
            {
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
            }
            else
            {
                Logger.LogInfo($"DiagnosticReady");
                DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
            }
        }

        /// <summary>
        /// Reports back diagnostic worker status on completion.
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
        #region Mailbox Monitoring

        /// <summary>
        /// Polls the Sidexis mailbox at the configured interval. Produced images for the current patient are grouped
        /// by order number and reported back, unless a notification was already sent within the last five minutes.
        /// </summary>
        private void _mailboxTimer_Tick(object state)
        {
            Logger.LogInfo("Reading Smart Image mailbox.");

            try
            {
                var producedImages = SlidaHelper.ReadMailbox();

                // ReadMailbox runs before the patient check, so the mailbox is read even when no
                // patient is selected.
                if (_patient == null)
                {
                    Logger.LogInfo("No patient is selected.");
                    return;
                }

                // The mailbox stores card ids, so the patient guid is cut down the same way
                // GuidToCard does it before comparing.
                producedImages = producedImages.Where(i => i.PatientId == GuidToCard(_patient.Guid)).ToArray();

                if (producedImages.Length == 0)
                {
                    Logger.LogInfo("No image produced message.");
                    return;
                }

                // Within five minutes of the last notification, the whole tick is skipped. Any
                // images seen during that window are not reported on this tick.
                if ((DateTime.Now - _lastAcquisitionNotificationEventTime) < TimeSpan.FromMinutes(5))
                {
                    Logger.LogInfo("Produced images within last notification timeout interval.");
                    return;
                }

                // Order numbers are kept in the order they first appear, so one event is raised
                // per order.
                var orderNos = new List<string>();
                foreach (var producedImage in producedImages)
                    if (!orderNos.Contains(producedImage.OrderNo))
                        orderNos.Add(producedImage.OrderNo);

                foreach (var orderNo in orderNos)
                {
                    // Always notify without issue. Sometime order could be acquisition or integration/import.
                    string acquisitionGuid = null;
                    // Orders that this connector did not start, such as imports, are still
                    // reported, but with a null AcquisitionGuid.
                    if (_acquisitionOrders.ContainsKey(orderNo))
                        acquisitionGuid = _acquisitionOrders[orderNo];

                    var guids = new List<string>();
                    foreach (var producedImage in producedImages.Where(i => i.OrderNo == orderNo))
                        guids.Add(producedImage.ImageNumber);
                    AcquisitionOccurred?.Invoke(this, new AcquisitionMetadata
                    {
                        AcquisitionGuid = acquisitionGuid,
                        AssetGuids = guids.ToArray()
                    });
                    // The timestamp is set after each event, so later orders in the same tick are
                    // still reported.
                    _lastAcquisitionNotificationEventTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error in SlidaHelper.");
                Logger.LogError(ex);
            }
            finally
            {
                // Due to ReadMailbox overhead, only poll one interval after the last method completion.
                try
                {
                    // The timer is one-shot and is re-armed only after this tick has finished, so
                    // ticks never overlap. Once ClearPatient or SelectPatient has disposed the
                    // timer, Change throws ObjectDisposedException. That exception is ignored so
                    // that a replaced timer stops quietly.
                    _mailboxTimer.Change(ConnectorSettings.SmartImageMailboxPollInterval, -1);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        #endregion
        #region Utility

        /// <summary>
        /// Returns guid to patient card mapping.
        /// </summary>
        public static string GuidToCard(string guid) => guid.Length <= 20 ? guid : guid.Substring(0, 20);

        #endregion
    }
}
