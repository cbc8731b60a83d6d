/*
 * Bridges a host application to the BRATAVEX imaging program. It resolves or creates the matching
 * BRATAVEX patient, starts the desktop program with command-line arguments for viewing, acquiring
 * or integrating, and serves metadata, previews and diagnostic images through three
 * BackgroundWorkers. Each request method starts its worker with the selected patient and a guid
 * list; DoWork sends either an asset or an exception through ReportProgress, ProgressChanged turns
 * that into a Ready or Error event, and RunWorkerCompleted raises Complete or Cancelled. Guids
 * starting with 'E' name an exam viewset and others an image id. Viewset previews read the exam
 * list and placeholders saved by the last metadata run, so metadata must run first for the same
 * patient.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using Microsoft.Win32;
using DrataLin;
using DrataLin.InformationObjects;
using System.Windows.Forms;

namespace Automator.BRATAVEXConnector
{
    /// <summary>
    /// Partner connector for BRATAVEX Image.
    /// </summary>
    public class Connector : IConnector
    {
        /// <summary>
        /// Set by SelectPatient and cleared by ClearPatient. Request methods copy it into
        /// WorkerArgs, so a running worker keeps the patient it started with even if the selection
        /// changes.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// Exam list from the last metadata run, read by the preview worker to find viewset exams.
        /// It is null before any metadata run and after ClearPatient, and is guarded by
        /// _placeholdersLock.
        /// </summary>
        private List<BRATAVEXExamInfo> _bratavexExamInfos;
        /// <summary>
        /// Maps an exam id to one placeholder per image of that exam, in image order. Only exams
        /// with more than one placeholder get an entry; the preview worker uses it to lay out
        /// viewset rectangles.
        /// </summary>
        private readonly Dictionary<int, List<BRATAVEXPlaceholder>> _bratavexPlaceholdersDictionary = new Dictionary<int, List<BRATAVEXPlaceholder>>();
        /// <summary>
        /// Guards both cached fields, because the metadata worker writes them while the preview
        /// worker and ClearPatient touch them from other threads.
        /// </summary>
        private readonly object _placeholdersLock = new object();

        /// <summary>
        /// Snapshot handed to RunWorkerAsync so DoWork never reads _patient directly.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        /// <summary>
        /// Static, so all Connector instances share one logger. ConfigureLogging checks FindLogger
        /// before adding, so building more connectors does not add duplicate sinks.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// ReportProgress throws unless WorkerReportsProgress is set, and CancelAsync throws unless
        /// WorkerSupportsCancellation is set. All three workers rely on both.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        private readonly BackgroundWorker _previewWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker()
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// EnableLogging is read only here. Turning it off later does not remove sinks that were
        /// already added, because ConfigureLogging only ever adds them.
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
            // The same folder holds the daily log files and is scanned by the purge below, so old
            // logs are deleted even when logging is disabled.
            var logFolderPath = IniSettingsUtility.UserAppDataPath;

            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The {timestamp:yyyy_MM_dd} placeholder in the file name carries the date
                    // format, and the purge pattern below matches it.
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(
                        new RollingFileLogger.RollOverDateStrategy(Path.Combine(logFolderPath, "BRATAVEX_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "BRATAVEX Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // purges older log files
            try
            {
                // A file qualifies when its creation time is at least 30 days old; for example, a
                // file created 30 days ago is deleted and one created 29 days ago is kept. The
                // filter is lazy, so a failure on any file ends the purge at that point and is
                // only logged.
                var oldLogFiles = Directory.GetFiles(logFolderPath, "BRATAVEX_Connector_*.txt").Where(logfilePath =>
                    ((DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30));

                foreach (var logFilePath in oldLogFiles)
                {
                    File.Delete(logFilePath);
                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }
        }

        #region IConnector Members

        public string Guid
        {
            get { return "1d1bd6a2-4813-49c6-972f-9855d455c303"; }
        }

        public string ShortName
        {
            get { return "BRATAVEX"; }
        }

        public string LongName
        {
            get { return "BRATAVEX Image"; }
        }

        public Bitmap ToolbarIcon
        {
            get { return Properties.Resources.BRATAVEX; }
        }

        /// <summary>
        /// A new array on each access. These three categories are the only ones ImageTypeToCategory
        /// can return.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.Radiograph, AssetCategory.IntraoralPhotograph, AssetCategory.ExtraoralPhotograph };

        /// <summary>
        /// Accepts the string and keeps no licensing state.
        /// </summary>
        public void SetLicensingInformation(string additionalInfo)
        {
        }

        /// <summary>
        /// Only stores the patient; BRATAVEX is not contacted until a request runs. A null patient
        /// throws here when patient.Guid is read.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            _patient = patient;
        }

        /// <summary>
        /// Clearing both caches under the lock means a viewset preview that runs afterwards fails
        /// for its guid until metadata runs again.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
            lock (_placeholdersLock)
            {
                _bratavexExamInfos = null;

                _bratavexPlaceholdersDictionary.Clear();
            }
        }

        #region Metadata

        /// <summary>
        /// Throws while a run is active instead of queuing. Guids stays empty because the metadata
        /// worker does not read it. A null _patient reaches SelectBratavexPatient in DoWork and
        /// comes back as MetadataError.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            _metadataWorker.RunWorkerAsync(new WorkerArgs
            {
                Patient = _patient,
                Guids = new string[] { }
            });
        }

        /// <summary>
        /// Throws only when a cancel is already pending on a running worker; calling it while idle
        /// is harmless. Cancellation is cooperative: DoWork checks it between exams, so the current
        /// exam finishes first.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");

            if (_metadataWorker.IsBusy && _metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            _metadataWorker.CancelAsync();
        }

        /// <summary>
        /// MetadataError can fire once per failed exam and once more from RunWorkerCompleted.
        /// Exactly one of MetadataComplete or MetadataCancelled ends every run.
        /// </summary>
        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

        #endregion

        #region Preview

        /// <summary>
        /// guids.Length is read before the busy check, so a null array throws here. Guids are
        /// expected in the forms the metadata worker produces, "E" plus an exam id or a plain image
        /// id.
        /// </summary>
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo(String.Format("RequestPreviews. Length: {0}", guids.Length));

            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning("Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            _previewWorker.RunWorkerAsync(new WorkerArgs
            {
                Patient = _patient,
                Guids = guids
            });
        }

        /// <summary>
        /// Same rule as CancelMetadataRequest; the check runs between guids.
        /// </summary>
        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");

            if (_previewWorker.IsBusy && _previewWorker.CancellationPending)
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
        /// Diagnostic guids must be plain image ids; the worker parses each one as an integer.
        /// </summary>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo(String.Format("RequestDiagnostics. Length: {0}", guids.Length));

            if (_diagnosticWorker.IsBusy)
            {
                Logger.LogWarning("Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _diagnosticWorker.RunWorkerAsync(new WorkerArgs
            {
                Patient = _patient,
                Guids = guids
            });
        }

        /// <summary>
        /// Same rule as CancelMetadataRequest; the check runs between guids.
        /// </summary>
        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");

            if (_diagnosticWorker.IsBusy && _diagnosticWorker.CancellationPending)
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

        /// <summary>
        /// Runs synchronously on the caller's thread. For "E42" the exam id is 42 straight from the
        /// guid; for "1234" the image info for image 1234 supplies its ExamId. An empty guid throws
        /// at guid[0].
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);

            int examId;

            if (guid[0] == 'E')
                examId = int.Parse(guid.TrimStart('E'));
            else
            {
                var bratavexInfo = BRATAVEXReadAPI.BRATAVEX_GetImageInfo(int.Parse(guid));
                Logger.LogInfo(String.Format("Exam Id {0} retrieved for image: {1}", bratavexInfo.ExamId, guid));
                examId = bratavexInfo.ExamId;
            }

            // Looks the patient up without creating one; whatever id comes back goes into the
            // arguments.
            var bratavexPatientId = SelectBratavexPatient(_patient, false);
            // A null value name reads the key's default value. The third argument is returned when
            // that value is missing, and null when the key itself is absent. The value is treated
            // as a folder and ClioSoft.exe is appended to it.
            var bratavexExePath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\BRATAVEX Image.exe", null, @"C:\Program Files (x86)\BRATAVEX Image");
            bratavexExePath = Path.Combine(bratavexExePath, "ClioSoft.exe");
            // For example, patient 17 and exam 42 give "AutoBridge ExamView 17 42".
            var openArgs = String.Format("AutoBridge ExamView {0} {1}", bratavexPatientId, examId);

            Logger.LogInfo("Running " + bratavexExePath + " with " + openArgs);
            Process.Start(bratavexExePath, openArgs);
        }

        /// <summary>
        /// Uses the patient passed in, not _patient, and creates the BRATAVEX patient if needed.
        /// When the cloud bridge setting is on, only the browser bridge runs.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);

            if (ConnectorSettings.BratavexCloudBridge)
            {
                BridgeToBratavexCloud(patient);
                return;
            }

            var bratavexPatientId = SelectBratavexPatient(patient, true);
            var bratavexExePath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\BRATAVEX Image.exe", null, @"C:\Program Files (x86)\BRATAVEX Image");
            bratavexExePath = Path.Combine(bratavexExePath, "ClioSoft.exe");

            // A missing value yields an empty string and a missing key yields null; both are
            // caught by the IsNullOrEmpty test below.
            var layoutsPath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\BRATAVEX Imaging\BRATAVEX Image", "LayoutsPath", string.Empty);
            
            string openArgs;

            // Non-empty AdditionalData takes priority over any layout lookup, giving for example
            // "AcquireApi;17;<AdditionalData>".
            if (!string.IsNullOrEmpty(request.AdditionalData))
            {
                openArgs = string.Format("AcquireApi;{0};{1}", bratavexPatientId, request.AdditionalData);
            }
            else
            {
                // Default form. It is replaced only when the layouts folder holds
                // "<AcquisitionPreset>.layout" at its top level, which gives "AcquireApi;17;<full
                // layout path>".
                openArgs = String.Format("AutoBridge Acquire {0}", bratavexPatientId);

                if ((!string.IsNullOrEmpty(layoutsPath)) && (Directory.Exists(layoutsPath)))
                {
                    try
                    {
                        var filenames = Directory.GetFiles(layoutsPath, request.AcquisitionPreset + ".layout",
                            SearchOption.TopDirectoryOnly);
                        
                        if (filenames.Length > 0)
                            openArgs = string.Format("AcquireApi;{0};{1}", bratavexPatientId, filenames[0]);
                    }
                    catch (Exception exception)
                    {
                        // Search errors are logged at info level and the "AutoBridge Acquire"
                        // arguments are used instead.
                        Logger.LogInfo("Error searching for matching layout: " + exception.Message);
                    }
                }
            }

            Logger.LogInfo("Running " + bratavexExePath + " with " + openArgs);
            Process.Start(bratavexExePath, openArgs);
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Same launch path as RequestAcquisition, but asks BRATAVEX to select an exam for the
        /// patient, creating the patient if needed.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);

            if (ConnectorSettings.BratavexCloudBridge)
            {
                BridgeToBratavexCloud(patient);
                return;
            }

            var bratavexPatientId = SelectBratavexPatient(patient, true);
            var bratavexExePath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\BRATAVEX Image.exe", null, @"C:\Program Files (x86)\BRATAVEX Image");
            bratavexExePath = Path.Combine(bratavexExePath, "ClioSoft.exe");
            var openArgs = String.Format("AutoBridge SelectExam {0}", bratavexPatientId);

            Logger.LogInfo("Running " + bratavexExePath + " with " + openArgs);
            Process.Start(bratavexExePath, openArgs);
        }

        /// <summary>
        /// Returns null, so there is no settings UI; the values live only in the INI file.
        /// </summary>
        public UserControl GetSettingsControl()
        {
            return null;
        }
        #endregion

        #region Metadata Worker

        /// <summary>
        /// Reports one viewset per exam with more than one placeholder, followed by every image of
        /// each exam. In cloud bridge mode it waits 250 ms and returns, so the run ends with
        /// MetadataComplete and no assets. The early returns skip the e.Cancel check at the end, so
        /// they also report MetadataComplete even when a cancel was requested.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            if (ConnectorSettings.BratavexCloudBridge)
            {
                // if ConnectorSettings.BratavexCloudBridge() is true, bypass this function
                System.Threading.Thread.Sleep(250);
                return;
            }

            // With no match this returns -1 instead of creating a patient, because reading
            // metadata must not add patients.
            var bratavexPatientId = SelectBratavexPatient(args.Patient, false);

            if (bratavexPatientId == -1)
            {
                Logger.LogInfo("BRATAVEX patient has not been found.");
                return;
            }

            Logger.LogInfo("Retrieving BRATAVEX exam list.");
            // An exception here or in SelectBratavexPatient escapes DoWork and arrives as e.Error
            // in RunWorkerCompleted.
            var examInfos = BRATAVEXReadAPI.BRATAVEX_GetExamList(bratavexPatientId);
            // Cleared right after the new exam list is stored, so the placeholders always match
            // _bratavexExamInfos. ClearPatient clears it as well.
            lock (_placeholdersLock)
            {
                _bratavexExamInfos = examInfos;
                _bratavexPlaceholdersDictionary.Clear();
            }

            if (examInfos != null)
            {
                foreach (var info in examInfos)
                {
                    // Checked before each exam, so a cancel never interrupts an exam halfway.
                    if (_metadataWorker.CancellationPending)
                        break;

                    try
                    {
                        // A null result skips the exam without raising an error event.
                        var imagesInfos = BRATAVEXReadAPI.BRATAVEX_GetImageInfo(info);

                        if (imagesInfos == null)
                        {
                            Logger.LogInfo("BRATAVEX_GetImageInfo returned null.");
                            continue;
                        }

                        // Each image's ImagePlaceHolderIndex indexes this list. An out-of-range
                        // index throws into the per-exam catch, and assets already reported for
                        // that exam stay reported.
                        var placeHolders = BRATAVEXReadAPI.BRATAVEX_GetPlaceholders(info.ExamId);

                        Logger.LogInfo(String.Format("{0} placeholders retrieved", placeHolders.Count));
                        
                        // Make viewset if more than one placeholder.
                        if (placeHolders.Count > 1)
                        {
                            // Distinct categories in the order first seen. For example, two
                            // radiographs and one intraoral photo give [Radiograph,
                            // IntraoralPhotograph].
                            var categories = new List<AssetCategory>();

                            foreach (var imageinfo in imagesInfos)
                            {
                                var assetCategory = ImageTypeToCategory(placeHolders[imageinfo.ImagePlaceHolderIndex].Type);

                                if (!categories.Contains(assetCategory))
                                    categories.Add(assetCategory);
                            }

                            // The guid is "E" plus the invariant-culture exam id, for example
                            // "E42", which RequestAssetLoad and the preview worker parse back.
                            // Member guids come from info.ImageIds, not from imagesInfos.
                            var viewsetMetadata = new AssetMetadata
                            {
                                Guid = "E" + info.ExamId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                Categories = categories.ToArray(),
                                IsAssetViewset = true,
                                IsDiagnosticAvailable = false,
                                DiagnosticFormat = DataFormat.Unknown,
                                AcquisitionDate = info.Date,
                                ToothNumbers = new int[] { },
                                AssetGuids = new string[info.ImageIds.Count]
                            };

                            for (var i = 0; i < info.ImageIds.Count; i++)
                            {
                                viewsetMetadata.AssetGuids[i] = info.ImageIds[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }

                            // One placeholder per image, in imagesInfos order, so two images
                            // sharing an index repeat that placeholder.
                            var bratavexPlaceholders = new List<BRATAVEXPlaceholder>();

                            foreach (var bratavexImageInfo in imagesInfos)
                            {
                                bratavexPlaceholders.Add(placeHolders[bratavexImageInfo.ImagePlaceHolderIndex]);
                            }

                            lock (_placeholdersLock)
                            {
                                // Add throws on an exam id that appears twice in the list; the
                                // catch reports that exam as an error.
                                _bratavexPlaceholdersDictionary.Add(info.ExamId, bratavexPlaceholders);
                            }

                            Logger.LogInfo(String.Format("Sending viewset metadata for exam: {0}", info.ExamId));
                            // Sent before the exam's individual images. The percentage is always
                            // 0; only the user state matters.
                            _metadataWorker.ReportProgress(0, viewsetMetadata);
                        }

                        // Every image is reported on its own, whether or not a viewset was sent,
                        // and is marked as having a bitmap diagnostic. Null tooth numbers become
                        // an empty array.
                        foreach (var imagesInfo in imagesInfos)
                        {
                            var metadata = new AssetMetadata
                            {
                                Guid = imagesInfo.ImageId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                Categories = new AssetCategory[] {ImageTypeToCategory(placeHolders[imagesInfo.ImagePlaceHolderIndex].Type)},
                                IsAssetViewset = false,
                                IsDiagnosticAvailable = true,
                                DiagnosticFormat = DataFormat.Bitmap,
                                AssetGuids = null,
                                ToothNumbers = imagesInfo.ImageTeethNumbers == null ? new int[] {} : imagesInfo.ImageTeethNumbers.ToArray(),
                                AcquisitionDate = imagesInfo.TimeAcquired
                            };

                            _metadataWorker.ReportProgress(0, metadata);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.LogError(String.Format("Error retrieving metadata asset: {0}", info.ExamId));
                        // Passing the exception as user state lets ProgressChanged raise
                        // MetadataError, while the loop goes on with the next exam.
                        _metadataWorker.ReportProgress(0, exception);
                    }
                }
            }
            else
            {
                Logger.LogInfo("BRATAVEX_GetExamList returned null.");
            }

            // Set only after the loop, so a cancel that arrives after the last exam still ends as
            // MetadataCancelled.
            if (_metadataWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Runs on the context that started the worker. User state is either an Exception or an
        /// AssetMetadata, and anything else would fail the cast.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;

            if (exception != null)
            {
                Logger.LogError(exception);

                if (MetadataError != null)
                    MetadataError(this, exception);
            }
            else
            {
                Logger.LogInfo("MetadataReady.");

                if (MetadataReady != null)
                    MetadataReady(this, (AssetMetadata)e.UserState);
            }
        }

        /// <summary>
        /// When DoWork throws, BackgroundWorker reports Cancelled as false, so MetadataError is
        /// followed by MetadataComplete.
        /// </summary>
        private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);

                if (MetadataError != null)
                    MetadataError(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("MetadataCancelled.");

                if (MetadataCancelled != null)
                    MetadataCancelled(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("MetadataComplete.");

                if (MetadataComplete != null)
                    MetadataComplete(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Preview Worker

        /// <summary>
        /// In cloud bridge mode it waits 250 ms and returns no previews. Otherwise each guid is
        /// handled in its own try, so one failure costs only that guid.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            if (ConnectorSettings.BratavexCloudBridge)
            {
                // if ConnectorSettings.BratavexCloudBridge() is true, bypass this function
                System.Threading.Thread.Sleep(250);
                return;
            }

            foreach (var guid in args.Guids)
            {
                if (_previewWorker.CancellationPending)
                    break;

                try
                {
                    var preview = new AssetPreview
                    {
                        Guid = guid,
                        AssetRects = null
                    };
                    
                    // Viewset branch. It needs the exam list and the placeholder entry from the
                    // last metadata run.
                    if (guid[0] == 'E')
                    {
                        // viewset
                        var examId = int.Parse(guid.TrimStart('E'));
                        // First throws when the exam is not in the last metadata result, and a
                        // null _bratavexExamInfos also throws. Either case is reported as a preview
                        // error for this guid only.
                        BRATAVEXExamInfo bratavexExamInfo;
                        lock (_placeholdersLock)
                        {
                            bratavexExamInfo = _bratavexExamInfos.First(info => info.ExamId == examId);
                        }

                        preview.PreviewImage = BRATAVEXReadAPI.BRATAVEX_GetExamThumbnail(bratavexExamInfo, false, true);

                        // A missing thumbnail skips the guid silently: no preview and no error
                        // event.
                        if (preview.PreviewImage == null)
                        {
                            Logger.LogInfo(String.Format("Could not retrieve exam thumbnail for exam id:{0}", examId));
                            continue;
                        }

                        List<BRATAVEXPlaceholder> bratavexPlaceholders;
                        lock (_placeholdersLock)
                        {
                            // Throws KeyNotFoundException when no entry exists, for example after
                            // ClearPatient or when a newer metadata run cleared the dictionary.
                            // The catch reports it for this guid.
                            bratavexPlaceholders = _bratavexPlaceholdersDictionary[examId];
                        }
                        // Rectangles are computed for a fixed 640x480 canvas. ViewsetSize tells
                        // the host which coordinate space AssetRects use.
                        const int previewWidth = 640;
                        const int previewHeight = 480;
                        var viewsetSize = new Size(previewWidth, previewHeight);
                        var viewsetRect = new Rectangle(0, 0, viewsetSize.Width, viewsetSize.Height);
                        preview.AssetRects = BRATAVEXReadAPI.BRATAVEX_GetPlaceholderRectangles(bratavexPlaceholders, viewsetRect).ToArray();
                        preview.ViewsetSize = viewsetSize;
                    }
                    else
                    {
                        // A guid that is not numeric throws in int.Parse and is reported as a
                        // preview error.
                        preview.PreviewImage = BRATAVEXReadAPI.BRATAVEX_GetImage(int.Parse(guid), false, true, true);

                        if (preview.PreviewImage == null)
                        {
                            Logger.LogInfo("Could not retrieve image thumbnail for image id:" + guid);
                            continue;
                        }
                    }

                    // Only previews with an image reach PreviewReady.
                    _previewWorker.ReportProgress(0, preview);
                }
                catch (Exception exception)
                {
                    Logger.LogError("Error retrieving preview: " + guid);
                    _previewWorker.ReportProgress(0, exception);
                }
            }

            if (_previewWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Same dispatch as the metadata handler, with AssetPreview as the success type.
        /// </summary>
        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;

            if (exception != null)
            {
                Logger.LogError(exception);

                if (PreviewError != null)
                    PreviewError(this, exception);
            }
            else
            {
                Logger.LogInfo("PreviewReady.");

                if (PreviewReady != null)
                    PreviewReady(this, (AssetPreview)e.UserState);
            }
        }

        /// <summary>
        /// As with metadata, an unhandled error raises PreviewError and then PreviewsComplete.
        /// </summary>
        private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);

                if (PreviewError != null)
                    PreviewError(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("PreviewsCancelled.");

                if (PreviewsCancelled != null)
                    PreviewsCancelled(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("PreviewsComplete.");

                if (PreviewsComplete != null)
                    PreviewsComplete(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Diagnostic Worker

        /// <summary>
        /// In cloud bridge mode it waits 250 ms and returns no diagnostics. Every guid is parsed as
        /// an image id, so an "E" viewset guid fails here and comes back as DiagnosticError for
        /// that guid only.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;

            if (ConnectorSettings.BratavexCloudBridge)
            {
                // if ConnectorSettings.BratavexCloudBridge() is true, bypass this function
                System.Threading.Thread.Sleep(250);
                return;
            }

            foreach (var guid in args.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                    break;

                try
                {
                    var diagnostic = new AssetDiagnostic
                    {
                        Guid = guid,
                        DiagnosticImage = BRATAVEXReadAPI.BRATAVEX_GetImage(int.Parse(guid), true, false, true),
                    };

                    // A null image skips the guid without an error event.
                    if (diagnostic.DiagnosticImage == null)
                    {
                        Logger.LogInfo("Could not retrieve image for image id:" + guid);
                        continue;
                    }

                    _diagnosticWorker.ReportProgress(0, diagnostic);
                }
                catch (Exception exception)
                {
                    Logger.LogError("Error retrieving diagnostic: " + guid);
                    _diagnosticWorker.ReportProgress(0, exception);
                }
            }

            if (_diagnosticWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Same dispatch as the metadata handler, with AssetDiagnostic as the success type.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;

            if (exception != null)
            {
                Logger.LogError(exception);

                if (DiagnosticError != null)
                    DiagnosticError(this, exception);
            }
            else
            {
                Logger.LogInfo("DiagnosticReady");

                if (DiagnosticReady != null)
                    DiagnosticReady(this, (AssetDiagnostic)e.UserState);
            }
        }

        /// <summary>
        /// An unhandled error raises DiagnosticError and then DiagnosticsComplete.
        /// </summary>
        private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error);

                if (DiagnosticError != null)
                    DiagnosticError(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("DiagnosticsCancelled.");

                if (DiagnosticsCancelled != null)
                    DiagnosticsCancelled(this, EventArgs.Empty);
            }
            else
            {
                Logger.LogInfo("DiagnosticsComplete.");

                if (DiagnosticsComplete != null)
                    DiagnosticsComplete(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Maps BRATAVEX placeholder types to host categories: 0, 1, 6, 8 and 9 map to Radiograph;
        /// 4, 5 and 7 to IntraoralPhotograph; 2, 3 and 10 to ExtraoralPhotograph. Any other value
        /// throws, and in the metadata worker that turns the whole exam into one error.
        /// </summary>
        private static AssetCategory ImageTypeToCategory(int imageType)
        {
            switch (imageType)
            {
                case 0:
                case 1:
                case 6:
                case 8:
                case 9:
                    return AssetCategory.Radiograph;
                case 4:
                    return AssetCategory.IntraoralPhotograph;
                case 2:
                case 3:
                    return AssetCategory.ExtraoralPhotograph;
                case 10:
                    return AssetCategory.ExtraoralPhotograph;
                case 5:
                case 7:
                    return AssetCategory.IntraoralPhotograph;
            }

            throw new ArgumentOutOfRangeException(String.Format("Unknown ImageType: {0}", imageType));
        }

        /// <summary>
        /// Returns a BRATAVEX id of 0 or more, or -1 when no patient is found and createIfNeeded is
        /// false. For example, lookup -1, create -1, then retry 17 returns 17; a create result
        /// below -1 or a failed retry throws.
        /// </summary>
        private int SelectBratavexPatient(Patient patient, bool createIfNeeded)
        {
            // Clamps the birth date to the smallest value SqlDateTime accepts. This changes the
            // caller's Patient object itself.
            if (patient.DateOfBirth < SqlDateTime.MinValue.Value)
                patient.DateOfBirth = SqlDateTime.MinValue.Value;

            var bratavexPatientId = BRATAVEXReadAPI.BRATAVEX_GetPatient(patient.Guid, patient.FirstName, patient.LastName, patient.MiddleInitial, patient.DateOfBirth, false);
            
            Logger.LogInfo(String.Format("BRATAVEX_GetPatient returned: {0}", bratavexPatientId));
            
            if (bratavexPatientId >= 0)
                return bratavexPatientId;

            if (!createIfNeeded)
                return -1;

            // Create patient if it does not exist
            bratavexPatientId = BRATAVEXReadAPI.BRATAVEX_CreatePatient(patient.Guid, patient.FirstName, patient.LastName, patient.MiddleInitial, patient.DateOfBirth.ToShortDateString());

            Logger.LogInfo(String.Format("BRATAVEX_CreatePatient returned: {0}", bratavexPatientId));

            if (bratavexPatientId < -1)
                throw new Exception(String.Format("Invalid return from BRATAVEX_CreatePatient: {0}", bratavexPatientId));

            if (bratavexPatientId == -1)
            {
                // Some type of problem occurred - attempting to retrieve patient again
                bratavexPatientId = BRATAVEXReadAPI.BRATAVEX_GetPatient(patient.Guid, patient.FirstName, patient.LastName, patient.MiddleInitial, patient.DateOfBirth, true);

                Logger.LogInfo(String.Format("BRATAVEX_GetPatient returned: {0}", bratavexPatientId));

                if (bratavexPatientId < 0)
                    throw new Exception("BRATAVEX patient could not be created!");
            }

            return bratavexPatientId;
        }

        /// <summary>
        /// Opens the cloud patient-selection page in a browser instead of starting the desktop
        /// program. The instance setting becomes the host prefix, and each patient field is escaped
        /// as a query value. A launch failure is only logged, so the caller sees no error.
        /// </summary>
        private void BridgeToBratavexCloud(Patient patient)
        {
            // The birth date uses the current culture's short date format before escaping.
            var url = "https://" + ConnectorSettings.BratavexCloudBridgeInstance +
              ".sotadevices.com/select-patients?nameFirst=" +
              EscapeUrlValue(patient.FirstName) +
              "&nameLast=" +
              EscapeUrlValue(patient.LastName) +
              "&nameMiddle=" +
              EscapeUrlValue(patient.MiddleInitial) +
              "&dateBirth=" +
              EscapeUrlValue(patient.DateOfBirth.ToShortDateString()) +
              "&bridgeId=" +
              EscapeUrlValue(patient.Guid) +
              "&forceUpdate=0";

            Logger.LogInfo("Bridging to BRATAVEX Cloud with URL: " + url);

            try
            {
                // The URL is passed as the only argument to the executable named in FileName.
                var processStartInfo = new ProcessStartInfo
                {
                    Arguments = url,
                    FileName = "chrome.exe"
                };

                Process.Start(processStartInfo);
            }
            catch (Exception exception)
            {
                Logger.LogError("Error launching chrome process: " + exception.Message);
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so a missing middle initial becomes an
        /// empty query value. EscapeDataString then percent-encodes reserved characters, for
        /// example "Ann Marie" becomes "Ann%20Marie".
        /// </summary>
        private static string EscapeUrlValue(object value)
        {
            return Uri.EscapeDataString(Convert.ToString(value));
        }
    }
}
