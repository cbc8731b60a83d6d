/*
 * Connects the XDR imaging client to the Automator connector interface. The host selects a patient
 * and then asks for metadata, previews or diagnostic images. Each kind of request runs on its own
 * BackgroundWorker and answers through events. The metadata job fills _xdrImages, the cached list
 * that RequestAssetLoad later searches to find an image's exam; _locker guards that cache against
 * ClearPatient and the preview job. Each worker sends per-item results or per-item exceptions
 * through ReportProgress. Its completion handler raises an error event if the job itself threw,
 * then either the cancelled or the complete event.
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
using System.Windows.Forms;
using Xdr;

namespace Automator.XDRConnector
{
    public class Connector : IConnector
    {
        // Static instances.
        public static readonly CompositeLogger Logger = new CompositeLogger();

        // Private variables.
        private Patient _patient;
        /// <summary>
        /// Progress reporting and cancellation must both stay enabled, because ReportProgress and
        /// CancelAsync throw InvalidOperationException on a worker without them.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        /// <summary>
        /// Guards _xdrImages. The metadata job holds it for its whole scan, so ClearPatient,
        /// RequestAssetLoad and each preview item wait until the scan ends.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Image metadata from the last metadata scan. It is replaced as a whole rather than
        /// edited, and starts empty, so a lookup before any scan searches an empty array.
        /// </summary>
        private XdrImageMetaData[] _xdrImages = new XdrImageMetaData[0];

        /// <summary>
        /// Handlers are wired before any request can start a worker, and logging is set up before
        /// the XDR library is initialized so its startup entries come first.
        /// </summary>
        public Connector()
        {
            // Set up worker events.
            _metadataWorker.DoWork += _metadataWorker_DoWork;
            _metadataWorker.ProgressChanged += _metadataWorker_ProgressChanged;
            _metadataWorker.RunWorkerCompleted += _metadataWorker_RunWorkerCompleted;

            _previewWorker.DoWork += _previewWorker_DoWork;
            _previewWorker.ProgressChanged += _previewWorker_ProgressChanged;
            _previewWorker.RunWorkerCompleted += _previewWorker_RunWorkerCompleted;

            _diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
            _diagnosticWorker.ProgressChanged += _diagnosticWorker_ProgressChanged;
            _diagnosticWorker.RunWorkerCompleted += _diagnosticWorker_RunWorkerCompleted;

            // Set up logging.
            ConfigureLogging();

            // Init XDR library.
            string xdrRegistry = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\XDR Radiology\\XDR", "Path", @"C:\XDRClient");

            // The XDR install folder comes from the registry Path value, with C:\XDRClient as the
            // fallback when that value is absent, and is handed to the library before any request
            // calls it.
            XDRSmartImageLink.Initalize(xdrRegistry);
        }

        #region IConnector implementation

        public string Guid => "f663ca39-9e8c-4a04-9fc3-72392614d29b";

        public string ShortName => "XDR";

        public string LongName => "XDR Imaging";

        public Bitmap ToolbarIcon => Properties.Resources.Icon;

        /// <summary>
        /// A new array is built on each read, so a caller changing it does not affect later reads.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.Intraoral, AssetCategory.Extraoral };

        public void SetLicensingInformation(string additionalInfo)
        {
            // Ignore.
        }

        /// <summary>
        /// Only stores the patient; nothing is fetched from XDR until RequestMetadata. A null
        /// patient throws at the log call before anything is stored.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");
                        
            _patient = patient;
        }

        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");

            _patient = null;

            // Taking the lock makes this wait for a running metadata scan and then discard
            // whatever that scan cached, so RequestAssetLoad fails until metadata is requested
            // again.
            lock (_locker)
            {
                _xdrImages = new XdrImageMetaData[0];
            }
        }

        #region Metadata

        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            // IsBusy is true from RunWorkerAsync until the job finishes, so overlapping metadata
            // requests are refused, not queued.
            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            // The patient is captured now and no guids are needed because the scan covers the
            // whole patient; a later SelectPatient does not change a scan already started.
            _metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[] { } });
        }

        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");

            // CancellationPending is already true once CancelAsync has run for the current job, so
            // a repeated cancel of the same job throws.
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            // Only sets a flag; the job stops at its next check and the host learns of it through
            // MetadataCancelled.
            _metadataWorker.CancelAsync();
        }

        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

        #endregion // Metadata

        #region Previews

        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning("Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            // The caller's array is handed to the worker as is; guids are fetched in order, and a
            // failing guid yields PreviewError while the rest continue.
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

        #endregion // Previews

        #region Diagnostics

        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

            if (_diagnosticWorker.IsBusy)
            {
                Logger.LogWarning("Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            // Same pattern as previews: the guid array and current patient go to the worker, and a
            // busy worker refuses the request.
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

        #endregion // Diagnostics

        #region Load and Calibrate

        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

            string examId;

            lock ( _locker )
            {
                // First throws InvalidOperationException when the guid is not in the cache, for
                // example before any metadata scan or after ClearPatient; the lock also makes this
                // wait for a running scan.
                examId = _xdrImages.First(x => x.ID == guid).ExamId;
            }

            // XDR is opened on the image's exam rather than on the single image.
            XDRSmartImageLink.LaunchXDR(examId);
        }

        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            // Capture is opened for the patient argument, not for the patient stored by
            // SelectPatient.
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

            // Opens the capture tools in XDR.
            XDRSmartImageLink.LaunchXDRCapture(XdrHelper.GetXdrPatient(patient));
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

            // The patient is converted with the same 20-character ID cut that the metadata scan
            // uses for its query.
            XDRSmartImageLink.LaunchXDR(XdrHelper.GetXdrPatient(patient));
        }

        #endregion // Load and Calibrate

        #region Settings

        public UserControl GetSettingsControl()
        {
            // No settings page is offered; the host receives null.
            return null;
        }

        #endregion // Settings

        #endregion // IConnector implementation

        #region Metadata Worker

        /// <summary>
        /// Snapshot handed to a worker at start: the patient for the metadata scan, and the guids
        /// for previews and diagnostics.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public String[] Guids;
        }

        /// <summary>
        /// Reads the patient snapshot in args.Patient, so SelectPatient must have been called
        /// before RequestMetadata or this throws inside the worker and surfaces through
        /// RunWorkerCompleted as an error.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs args = (WorkerArgs)e.Argument;

            lock (_locker)
            {
                // A patient Guid longer than 20 characters is cut to its first 20, matching
                // XdrHelper.GetXdrPatient; a 36-character Guid queries with its first 20.
                string examId = args.Patient.Guid.Length > 20 ? args.Patient.Guid.Substring(0, 20) : args.Patient.Guid;

                // The cache is replaced before any result is reported, so once the lock is
                // released RequestAssetLoad can find every reported image.
                _xdrImages = XDRSmartImageLink.GetPatientExamMetaData(examId).ToArray();

                // Exams already emitted, so images are reported grouped by exam and each once. For
                // images A (exam 1), B (exam 2) and C (exam 1) the order is A, C, B.
                List<string> usedExams = new List<String>();
                foreach (XdrImageMetaData image in _xdrImages)
                {
                    // Cancellation is checked before every exam and every image; returning here
                    // also releases the lock.
                    if ( _metadataWorker.CancellationPending )
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (!usedExams.Contains(image.ExamId))
                    {
                        foreach (XdrImageMetaData xdrImage in _xdrImages.Where(x => x.ExamId == image.ExamId).ToArray())
                        {
                            if ( _metadataWorker.CancellationPending )
                            {
                                e.Cancel = true;
                                return;
                            }

                            try
                            { 
                                int[] teeth = XdrHelper.XdrUniversalToFdi(xdrImage.ToothNumbers);

                                List<AssetCategory> categories = new List<AssetCategory>();

                                // Tooth count picks the categories. Seven or more teeth gives
                                // FullArch, none gives FullArch plus Extraoral, and one to six
                                // gives Periapical plus Intraoral, so exactly 6 teeth still counts
                                // as intraoral.
                                if ( teeth.Length > 6 )
                                {
                                    // More than 6 teeth. Probably full arch view.

                                    categories.Add(AssetCategory.FullArch);
                                }
                                else if (teeth.Length == 0)
                                {
                                    // No teeth. Probably extraoral image.

                                    categories.Add(AssetCategory.FullArch);
                                    categories.Add(AssetCategory.Extraoral);
                                }
                                else
                                {
                                    // Some teeth. Probably intraoral image.

                                    categories.Add(AssetCategory.Periapical);
                                    categories.Add(AssetCategory.Intraoral);
                                }

                                // The capture date may carry an "Imported: " prefix. The prefix is
                                // stripped, the rest is parsed as local time and converted to UTC,
                                // and an unparsable date falls into the catch as that image's
                                // error.
                                AssetMetadata metadata = new AssetMetadata
                                {
                                    Guid = xdrImage.ID,
                                    Categories = categories.ToArray(),
                                    AcquisitionDate = DateTime.Parse( xdrImage.CaptureDate.Replace("Imported: ", "")).ToUniversalTime(),
                                    ToothNumbers = teeth,
                                    IsAssetViewset = false,
                                    AssetGuids = null,
                                    IsDiagnosticAvailable = true,
                                    DiagnosticFormat = DataFormat.Png
                                };

                                // The percentage is unused; the object rides in UserState, and
                                // ProgressChanged tells results from errors by their type.
                                _metadataWorker.ReportProgress(0, metadata);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError($"Error retrieving metadata asset: {xdrImage.ID}");

                                // The exception is sent as progress rather than rethrown, so one
                                // bad image yields MetadataError and the scan goes on with the
                                // next.
                                _metadataWorker.ReportProgress(0, ex);
                            }
                        }

                        usedExams.Add(image.ExamId);
                    }
                }
            }

            // Catches a cancel requested after the last image so the run still ends as cancelled.
            if ( _metadataWorker.CancellationPending )
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the synchronization context captured when the worker started, so hosts get
        /// result events on that thread.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception error)
            {
                Logger.LogError(error);

                MetadataError?.Invoke(this, error);
            }
            else
            {
                Logger.LogInfo("MetadataReady.");

                MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
            }
        }

        /// <summary>
        /// An exception thrown in DoWork, such as a failed XDR query, arrives here. MetadataError
        /// is raised, and MetadataComplete follows because an errored run is not marked cancelled.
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

        #endregion // Metadata Worker

        #region Preview Worker

        /// <summary>
        /// On cancel this breaks out of the loop and lets the check after it set e.Cancel.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs args = (WorkerArgs)e.Argument;

            foreach (String guid in args.Guids)
            {
                if ( _previewWorker.CancellationPending )
                {
                    break;
                }

                try
                {
                    // Each preview is built under the lock, so it waits for a running metadata
                    // scan and for RequestAssetLoad lookups.
                    lock ( _locker )
                    {
                        AssetPreview preview = new AssetPreview
                        {
                            Guid = guid,
                            AssetRects = null,
                            ViewsetSize = Size.Empty
                        };

                        using (Bitmap image = XDRSmartImageLink.GetImage(guid))
                        {
                            // The target size comes from BitmapUtility.CalculateThumbnailSize
                            // against a 640 by 480 bound. The fetched image is disposed when the
                            // using block ends, so only the thumbnail leaves this method.
                            preview.PreviewImage = BitmapUtility.CreateThumbnail(image, BitmapUtility.CalculateThumbnailSize(image.Size, new Size(640, 480)), false);
                        }

                        // ReportProgress posts to the handler without waiting for it, so the lock
                        // is not held while host code runs.
                        _previewWorker.ReportProgress(0, preview);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving preview: {guid}");

                    // A failed guid is reported and the loop moves on to the next one.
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
            if (e.UserState is Exception error)
            {
                Logger.LogError(error);

                PreviewError?.Invoke(this, error);
            }
            else
            {
                Logger.LogInfo("PreviewReady.");

                PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
            }
        }

        /// <summary>
        /// Same order as the metadata completion: an error event if DoWork threw, then cancelled or
        /// complete.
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

        #endregion // Preview Worker

        #region Diagnostics Worker

        /// <summary>
        /// Runs without _locker because it reads no cached metadata, so it can overlap a metadata
        /// scan.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs args = (WorkerArgs)e.Argument;

            foreach (String guid in args.Guids)
            {
                if ( _diagnosticWorker.CancellationPending )
                {
                    break;
                }

                try
                {
                    AssetDiagnostic diagnostic = new AssetDiagnostic
                    {
                        Guid = guid
                    };

                    using (Bitmap image = XDRSmartImageLink.GetImage(guid))
                    {
                        // The fetched bitmap is disposed when the using block ends, so only the
                        // result of BitmapUtility.CopyBitmap is kept in the diagnostic.
                        diagnostic.DiagnosticImage = BitmapUtility.CopyBitmap(image);
                    }

                    _diagnosticWorker.ReportProgress(0, diagnostic);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving diagnostic: {guid}");

                    // Per-guid failures become DiagnosticError events and the remaining guids are
                    // still fetched.
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }

            if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception error)
            {
                Logger.LogError(error);

                DiagnosticError?.Invoke(this, error);
            }
            else
            {
                Logger.LogInfo("DiagnosticReady");

                DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
            }
        }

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

        #endregion // Diagnostics Worker

        #region Logging

        /// <summary>
        /// Log outputs are added only when EnableLogging is set, each at most once by name. The
        /// application name, version lines and old-file cleanup run either way.
        /// </summary>
        private void ConfigureLogging()
        {
            // Log files are written to, and pruned from, the user app-data folder.
            String path = IniSettingsUtility.UserAppDataPath;

            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    // Send all logging to debugger output.
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // Output logs to rolling files.
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(path, "XDR_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "XDR Connector";

            Logger.LogInfo("Assembly load. Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // Cleanup old logs. We don't care much about file reading exceptions. Maybe file access permissions.
            try
            {
                // Deletes matching files created 30 or more days ago: a file created 30 days and
                // one hour ago goes, one from 29 days ago stays. Any IO error stops the sweep and
                // is only logged.
                foreach (String logfilePath in Directory.GetFiles(path, "XDR_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    File.Delete(logfilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        #endregion // Logging
    }
}
