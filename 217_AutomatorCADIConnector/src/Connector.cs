/*
 * Drives an external imaging application over COM for a host that uses it through IConnector. The
 * host selects a patient and then starts metadata, preview and diagnostic requests. Each request
 * runs on a background task with its own cancellation source and reports per-item results, then a
 * complete or cancelled event, back on the caller's synchronization context. Every call into the
 * shared COM object happens under one lock, so background tasks and UI-thread calls never overlap.
 * Metadata requests fill a guid-to-stamp map that preview requests later read, and ClearPatient
 * empties it.
 */
using Lanravik;
using Automator.Utility;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing;
using Automator.Connector;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using BitFactory.Logging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;

namespace Automator.CADIConnector
{
    public class Connector : IConnector
    {
        /// <summary>
        /// Created on the first read of LanravikApp and then reused for the connector's lifetime;
        /// every shown use of it sits inside a lock on _locker.
        /// </summary>
        private ApplicationClass _lanravikApp;
        private ApplicationClass LanravikApp
        {
            get
            {
                return _lanravikApp ?? (_lanravikApp = new ApplicationClass());
            }
        }

        /// <summary>
        /// Serializes COM calls. The three background request tasks and the UI-thread load,
        /// acquisition and integration calls can run at the same time, and each one holds this lock
        /// across its whole begin/end transaction sequence.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Maps an image guid (the file name of a root path found while enumerating metadata) to
        /// its stamp file name, keeping only the first stamp seen for a guid. RequestPreviews reads
        /// it with the indexer, so a preview for a guid not enumerated since the last ClearPatient
        /// throws KeyNotFoundException and is reported as a preview error.
        /// </summary>
        private readonly Dictionary<string, string> _stampDictionary = new Dictionary<string, string>();
        private Patient _patient;
        /// <summary>
        /// A non-null source marks that request kind as running: its Request method refuses to
        /// start while it is set, and the continuation disposes and clears it once the task ends.
        /// </summary>
        private CancellationTokenSource _requestMetadataCts;
        private CancellationTokenSource _requestPreviewsCts;
        private CancellationTokenSource _requestDiagnosticsCts;

        /// <summary>
        /// Shared by all instances; ConfigureLogging looks each logger up by name before adding it,
        /// so constructing several connectors adds no duplicates.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        public Connector()
        {
            ConfigureLogging();
        }

        /// <summary>
        /// Trace and rolling file loggers are attached only when EnableLogging is true, but the
        /// version lines are logged either way. Log files whose creation time is 30 or more days
        /// old are then deleted, and any error during that cleanup is logged rather than thrown, so
        /// the constructor still succeeds.
        /// </summary>
        private void ConfigureLogging()
        {
            var userAppDataPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The name pattern matches the CADI_Connector_*.txt search used below, so the
                    // cleanup finds these files.
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(userAppDataPath, "CADI_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "CADI Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);
            try
            {
                var logFiles = Directory.GetFiles(userAppDataPath, "CADI_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);
                foreach (var logFile in logFiles)
                {
                    File.Delete(logFile);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public string Guid
        {
            get { return "d3f495d8-400d-484f-99b0-665d9aacbe6e"; }
        }

        public string ShortName
        {
            get { return "CADI"; }
        }

        public string LongName
        {
            get { return "CADI"; }
        }

        public System.Drawing.Bitmap ToolbarIcon
        {
            get { return Automator.CADIConnector.Properties.Resources.CADI; }
        }

        /// <summary>
        /// Builds a new array on each read.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralXray, AssetCategory.ExtraoralXray, AssetCategory.Photograph, AssetCategory.ExtraoralColor };

        public void SetLicensingInformation(string additionalInfo)
        {
            // Not applicable
        }

        /// <summary>
        /// Only stores the patient; nothing is sent to the application until a request runs.
        /// GetPatientFolder and SetPatientOle throw NullReferenceException if no patient is set.
        /// </summary>
        public void SelectPatient(Automator.Connector.Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            _patient = patient;
        }

        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
            // The stamps belong to the current patient's enumeration, so they are dropped along
            // with it.
            _stampDictionary.Clear();
        }

        /// <summary>
        /// Must be called on a thread with a synchronization context, such as the UI thread,
        /// because FromCurrentSynchronizationContext below throws without one. Runs two phases on a
        /// pool thread: first it collects image guids under the lock, then it reads each image's
        /// info and reports it. A failure on one image goes to MetadataError and the remaining
        /// images are still processed.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");
            // The guard is cleared only by the continuation, so a second call made before that
            // continuation runs throws.
            if (_requestMetadataCts != null)
            {
                Logger.LogWarning("Metadata cancellation token exists.");
                throw new Exception("Metadata request is already in progress.");
            }

            _requestMetadataCts = new CancellationTokenSource();
            // Progress captures the current synchronization context here, so MetadataReady and
            // MetadataError handlers run on that context rather than on the pool thread.
            IProgress<AssetMetadata> metadataReadyProgress = new Progress<AssetMetadata>(asset =>
            {
                Logger.LogInfo("MetadataReady.");
                MetadataReady?.Invoke(this, asset);
            });
            IProgress<Exception> metadataErrorProgress = new Progress<Exception>(ex =>
            {
                Logger.LogError("MetadataError.");
                Logger.LogError(ex);
                MetadataError?.Invoke(this, ex);
            });

            // Passing the token here and calling ThrowIfCancellationRequested inside makes a
            // cancelled run end in the Canceled state rather than the Faulted state.
            Task.Run(() =>
            {
                var guids = new List<string>();
                lock (_locker)
                {
                    // SetPatientOle opens a transaction and loads the patient's picture library;
                    // the transaction is ended before the enumeration starts.
                    var lanravikApp = SetPatientOle(_patient);
                    lanravikApp.OleEndTransaction();
                    int ReturnCode = lanravikApp.OleFindFirstImage(out object root, out object stamp, out object imageNo);
                    Logger.LogInfo(string.Format("{0} images found.", ReturnCode));
                    // Enumeration continues while the find call returns non-zero, and a zero ends
                    // it. Cancelling breaks out but still reaches OleFindClose; if any guid was
                    // collected, the foreach below then throws at its first check.
                    while (ReturnCode != 0)
                    {
                        if (_requestMetadataCts.IsCancellationRequested)
                        {
                            break;
                        }
                        // Only the file name of the root path is kept as the guid; for example, a
                        // root ending in \img1 gives img1. Images are later found by joining that
                        // name to the patient folder.
                        var guid = Path.GetFileName((string)root);
                        guids.Add(guid);
                        if (!_stampDictionary.ContainsKey(guid))
                        {
                            _stampDictionary.Add(guid, (string)stamp);
                        }

                        ReturnCode = lanravikApp.OleFindNextImage(out root, out stamp, out imageNo);
                    }

                    lanravikApp.OleFindClose();
                }

                var patientFolder = GetPatientFolder(_patient);
                object returnedValue = null;
                foreach (var guid in guids)
                {
                    // Checked once per image, so a cancellation takes effect between images.
                    _requestMetadataCts.Token.ThrowIfCancellationRequested();
                    try
                    {
                        var imagePath = Path.Combine(patientFolder, guid);
                        string imageTypeCode;
                        string acquisitionDate;
                        string teethList;
                        // All three info queries are COM calls, so they run under the lock. A
                        // non-zero return throws, and the catch below reports it as this image's
                        // error.
                        lock (_locker)
                        {
                            var lanravikApp = LanravikApp;
                            var returnCode = lanravikApp.OleGetImageInfo(imagePath, 256, out returnedValue);
                            CheckOleReturn(returnCode, nameof(lanravikApp.OleGetImageInfo));
                            imageTypeCode = (string)returnedValue;
                            // Text such as IMAGETYPE=IO;XRAY followed by CR/LF gives IO;XRAY,
                            // because the key length plus one skips both the key and its
                            // separator. If the key is absent, IndexOf returns -1 and the cut
                            // starts at offset 9 instead.
                            imageTypeCode = imageTypeCode.Substring(imageTypeCode.IndexOf("IMAGETYPE") + "IMAGETYPE".Length + 1).TrimEnd('\r', '\n');

                            returnCode = lanravikApp.OleGetImageInfo(imagePath, 2, out returnedValue);
                            CheckOleReturn(returnCode, nameof(lanravikApp.OleGetImageInfo));
                            acquisitionDate = (string)returnedValue;
                            // Cuts the date key the same way. The result must match the exact
                            // pattern parsed below, or ParseExact throws and the image is reported
                            // as an error.
                            acquisitionDate = acquisitionDate.Substring(acquisitionDate.IndexOf("DATE_TXT") + "DATE_TXT=".Length).TrimEnd('\r', '\n');

                            returnCode = lanravikApp.OleGetImageInfo(imagePath, 32768, out returnedValue);
                            CheckOleReturn(returnCode, nameof(lanravikApp.OleGetImageInfo));
                            teethList = (string)returnedValue;
                            teethList = teethList.Substring(teethList.IndexOf("TOOTHENUM") + "TOOTHENUM".Length + 1).TrimEnd('\r', '\n');
                        }

                        var toothList = teethList.FromStringToIntArray();
                        var toothListFdi = new List<int>();
                        // Each number is remapped by range before conversion. 1–16 pass through
                        // with true. 17–32 are reversed, so 32 becomes 17 and 17 becomes 32, with
                        // true. 33–48 drop 32 with false, so 40 becomes 8. 49–64 drop 32 and are
                        // reversed, so 64 becomes 17 and 49 becomes 32, with false. Numbers
                        // outside 1–64 are skipped.
                        foreach (var tooth in toothList)
                        {
                            if (tooth >= 1 && tooth <= 16)
                            {
                                toothListFdi.Add(ToothUtility.UniversalToFdi(tooth, true));
                            }

                            if (tooth >= 17 && tooth <= 32)
                            {
                                toothListFdi.Add(ToothUtility.UniversalToFdi(17 + (32 - tooth), true)); // 32=17, 31=18
                            }
                            else if (tooth >= 33 && tooth <= 48)
                            {
                                toothListFdi.Add(ToothUtility.UniversalToFdi(tooth - 32, false));
                            }
                            else if (tooth >= 49 && tooth <= 64)
                            {
                                toothListFdi.Add(ToothUtility.UniversalToFdi(17 + (32 - (tooth - 32)), false));
                            }
                        }

                        // The date text is read as local time and stored as UTC. Every image is
                        // reported as a single asset, not a viewset, with a bitmap diagnostic
                        // available.
                        metadataReadyProgress.Report(new AssetMetadata
                        {
                            Guid = guid,
                            Categories = ImageTypeToAssetCategories(imageTypeCode),
                            AcquisitionDate = DateTime.ParseExact(acquisitionDate, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal),
                            ToothNumbers = toothListFdi.ToArray(),
                            IsAssetViewset = false,
                            AssetGuids = null,
                            IsDiagnosticAvailable = true,
                            DiagnosticFormat = DataFormat.Bitmap,
                        });
                    }
                    catch (Exception ex)
                    {
                        // Any failure on this image, including a parse error, becomes a
                        // MetadataError and the loop moves on to the next guid.
                        metadataErrorProgress.Report(ex);
                    }
                }
            }, _requestMetadataCts.Token)
            .ContinueWith(task =>
            {
                _requestMetadataCts.Dispose();
                _requestMetadataCts = null;
                if (task.IsFaulted)
                {
                    Logger.LogInfo("MetadataError.");
                    Logger.LogError(task.Exception);
                    MetadataError?.Invoke(this, task.Exception);
                }

                if (task.IsCanceled)
                {
                    Logger.LogInfo("MetadataCancelled.");
                    MetadataCancelled?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    Logger.LogInfo("MetadataComplete.");
                    MetadataComplete?.Invoke(this, EventArgs.Empty);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Only signals: the task notices at its next check, and the continuation then raises
        /// MetadataCancelled. Does nothing when no request is running.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");
            _requestMetadataCts?.Cancel();
        }

        public event EventHandler<AssetMetadata> MetadataReady;

        public event EventHandler<Exception> MetadataError;

        public event EventHandler MetadataComplete;

        public event EventHandler MetadataCancelled;

        /// <summary>
        /// Builds a 160×120, 24-bit thumbnail for each guid from the stamp file recorded by an
        /// earlier metadata request, and reports each one through PreviewReady or PreviewError on
        /// the caller's context. It makes no COM calls, so it takes no lock. Completion and
        /// cancellation follow the same pattern as RequestMetadata.
        /// </summary>
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo(string.Format("RequestPreviews. Length: {0}", guids.Length));
            if (_requestPreviewsCts != null)
            {
                Logger.LogWarning("Request previews token exists.");
                throw new Exception("Preview request is already in progress.");
            }

            _requestPreviewsCts = new CancellationTokenSource();
            IProgress<AssetPreview> previewReadyProgress = new Progress<AssetPreview>(preview =>
            {
                Logger.LogInfo("PreviewReady.");
                PreviewReady?.Invoke(this, preview);
            });
            IProgress<Exception> previewErrorProgress = new Progress<Exception>(ex =>
            {
                Logger.LogError("PreviewError.");
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
            });
            Task.Run(() =>
            {
                var patientFolder = GetPatientFolder(_patient);
                foreach (var guid in guids)
                {
                    // Checked once per guid, so a cancellation ends the run between thumbnails.
                    _requestPreviewsCts.Token.ThrowIfCancellationRequested();
                    try
                    {
                        var thumbnailSize = new Size(160, 120);
                        var assetPreview = new AssetPreview
                        {
                            Guid = guid,
                            AssetRects = null,
                            ViewsetSize = Size.Empty,
                        };

                        // The stamp bitmap is disposed after drawing, while the thumbnail itself
                        // is handed to the event receivers. It is drawn into the full thumbnail
                        // rectangle starting at (0,0).
                        using (var smallBitmap = BitmapUtility.LoadBitmapFromFile(Path.Combine(patientFolder, _stampDictionary[guid])))
                        {
                            var thumbnail = new Bitmap(thumbnailSize.Width, thumbnailSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                            using (var g = Graphics.FromImage(thumbnail))
                            {
                                PaintUtility.DrawBitmapInsideRectangle(g, smallBitmap, new RectangleF(RectangleF.Empty.Location, thumbnail.Size), false);
                            }

                            assetPreview.PreviewImage = thumbnail;
                        }

                        previewReadyProgress.Report(assetPreview);
                    }
                    catch (Exception ex)
                    {
                        previewErrorProgress.Report(ex);
                    }
                }
            }, _requestPreviewsCts.Token)
            .ContinueWith(task =>
            {
                _requestPreviewsCts.Dispose();
                _requestPreviewsCts = null;
                if (task.IsFaulted)
                {
                    Logger.LogInfo("PreviewError.");
                    Logger.LogError(task.Exception);
                    PreviewError?.Invoke(this, task.Exception);
                }

                if (task.IsCanceled)
                {
                    Logger.LogInfo("PreviewsCancelled.");
                    PreviewsCancelled?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    Logger.LogInfo("PreviewsComplete.");
                    PreviewsComplete?.Invoke(this, EventArgs.Empty);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");
            _requestPreviewsCts?.Cancel();
        }

        public event EventHandler<AssetPreview> PreviewReady;

        public event EventHandler<Exception> PreviewError;

        public event EventHandler PreviewsComplete;

        public event EventHandler PreviewsCancelled;

        /// <summary>
        /// For each guid the application exports the image to a JPEG in the temp folder. The JPEG
        /// is loaded as the diagnostic image, and the temp file is deleted in finally whether or
        /// not the step succeeded.
        /// </summary>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo(string.Format("RequestDiagnostics. Length: {0}", guids.Length));
            if (_requestDiagnosticsCts != null)
            {
                Logger.LogWarning("Request diagnostics token exists.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _requestDiagnosticsCts = new CancellationTokenSource();
            IProgress<AssetDiagnostic> diagnosticReadyProgress = new Progress<AssetDiagnostic>(diagnostic =>
            {
                Logger.LogInfo("DiagnosticReady");
                DiagnosticReady?.Invoke(this, diagnostic);
            });
            IProgress<Exception> diagnosticErrorProgress = new Progress<Exception>(ex =>
            {
                Logger.LogError("DiagnosticError.");
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
            });
            Task.Run(() =>
            {
                var patientFolder = GetPatientFolder(_patient);
                // Declared outside the loop so the finally block can reach the path of the current
                // iteration.
                var outfile = string.Empty;
                foreach (var guid in guids)
                {
                    _requestDiagnosticsCts.Token.ThrowIfCancellationRequested();
                    try
                    {
                        var inFile = Path.Combine(patientFolder, guid);
                        // The temp name is the guid with its extension changed; for example,
                        // img1.dcm gives img1.jpg.
                        outfile = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(guid, "jpg"));
                        lock (_locker)
                        {
                            var lanravikApp = LanravikApp;
                            var returnCode = lanravikApp.OleExportImage(inFile, outfile, 0, 1, 0);
                            CheckOleReturn(returnCode, nameof(lanravikApp.OleExportImage));
                        }

                        var diagnostic = new AssetDiagnostic
                        {
                            Guid = guid,
                            DiagnosticImage = BitmapUtility.LoadBitmapFromFile(outfile),
                            DiagnosticData = null,
                        };
                        diagnosticReadyProgress.Report(diagnostic);
                    }
                    catch (Exception ex)
                    {
                        diagnosticErrorProgress.Report(ex);
                    }
                    finally
                    {
                        if (File.Exists(outfile))
                        {
                            File.Delete(outfile);
                        }
                    }
                }
            }, _requestDiagnosticsCts.Token)
                .ContinueWith(task =>
                {
                    _requestDiagnosticsCts.Dispose();
                    _requestDiagnosticsCts = null;
                    if (task.IsFaulted)
                    {
                        Logger.LogInfo("DiagnosticError.");
                        Logger.LogError(task.Exception);
                        DiagnosticError?.Invoke(this, task.Exception);
                    }

                    if (task.IsCanceled)
                    {
                        Logger.LogInfo("DiagnosticsCancelled.");
                        DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        Logger.LogInfo("DiagnosticsComplete.");
                        DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");
            _requestDiagnosticsCts?.Cancel();
        }

        public event EventHandler<AssetDiagnostic> DiagnosticReady;

        public event EventHandler<Exception> DiagnosticError;

        public event EventHandler DiagnosticsComplete;

        public event EventHandler DiagnosticsCancelled;

        /// <summary>
        /// Runs synchronously on the caller's thread and waits while a background request holds the
        /// lock. It sets the patient, loads the image into viewport 0, brings the application
        /// forward and ends the transaction. A non-zero load result throws to the caller.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);
            var imagePath = Path.Combine(GetPatientFolder(_patient), guid);
            Logger.LogInfo("Loading CADI image in viewport 0. Image path: " + imagePath);
            lock (_locker)
            {
                var lanravikApp = SetPatientOle(_patient);
                var returnCode = lanravikApp.OleLoadImageInViewport(0, imagePath);
                CheckOleReturn(returnCode, nameof(lanravikApp.OleLoadImageInViewport));
                lanravikApp.OleBringToFrontApp();
                lanravikApp.OleEndTransaction();
            }
        }

        /// <summary>
        /// Looks up the preset under the Acquisition section of the INI file in the common app data
        /// folder, reading at most 512 characters. The fallback text also serves as a not-found
        /// marker, so a missing key only brings the application forward and runs no macro. Uses the
        /// patient argument rather than the selected patient.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);
            var sb = new StringBuilder(512);
            var iniFile = Path.Combine(IniSettingsUtility.CommonAppDataPath, ConnectorSettings.IniFilename);
            Kernel32.GetPrivateProfileString("Acquisition", request.AcquisitionPreset, "DefaultTestValue", sb, (uint)sb.Capacity, iniFile);
            var macroName = sb.ToString();
            lock (_locker)
            {
                var lanravikApp = SetPatientOle(patient);
                lanravikApp.OleBringToFrontApp();
                lanravikApp.OleEndTransaction();
                if (macroName != "DefaultTestValue")
                {
                    Logger.LogInfo("Running CADI macro: " + macroName);
                    var returnCode = lanravikApp.OleMacroExecute_Name(macroName);
                    CheckOleReturn(returnCode, nameof(lanravikApp.OleMacroExecute_Name));
                }
            }
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Does the same patient setup as acquisition but runs no macro: it loads the given patient
        /// and brings the application to the front.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);
            lock (_locker)
            {
                var lanravikApp = SetPatientOle(patient);
                lanravikApp.OleBringToFrontApp();
                lanravikApp.OleEndTransaction();
            }
        }

        public UserControl GetSettingsControl()
        {
            return new SettingsControl();
        }

        /// <summary>
        /// Joins the configured PatientsFolder with the patient guid; a null patient throws here.
        /// </summary>
        private string GetPatientFolder(Patient patient)
        {
            return Path.Combine(ConnectorSettings.PatientsFolder, patient.Guid);
        }

        /// <summary>
        /// The caller must hold _locker and must end the transaction this method begins. The birth
        /// date is sent as days since 30 December 1899, the OLE Automation date base, so a birth
        /// date one day after it gives 1.0. Any gender other than Male is sent as F.
        /// </summary>
        private ApplicationClass SetPatientOle(Patient patient)
        {
            var patientFolder = GetPatientFolder(patient);
            Logger.LogInfo("Starting CADI with patient folder: " + patientFolder);
            var lanravikApp = LanravikApp;
            lanravikApp.OleBeginTransaction();
            lanravikApp.OleSetPatientNameEX(string.Empty, patient.FirstName, patient.LastName);
            lanravikApp.OleSetPatientDateOfBirth((patient.DateOfBirth - new DateTime(1899, 12, 30)).TotalDays);
            lanravikApp.OleSetPatientSex(patient.Gender == Automator.Connector.Patient.Genders.Male ? "M" : "F");
            lanravikApp.OleSetPatientBiologicalAge(patient.GetAge());
            lanravikApp.OleLoadPicLib(patientFolder);
            lanravikApp.OleSendToBackApp();
            return lanravikApp;
        }

        /// <summary>
        /// Treats zero as success. Any other value is logged and thrown as a plain Exception, which
        /// the request loops catch per item.
        /// </summary>
        private void CheckOleReturn(int returnCode, string functionName)
        {
            Logger.LogInfo(string.Format("Ole function {0} returned: {1}", functionName, returnCode));
            if (returnCode != 0)
            {
                throw new Exception(string.Format("Error: {0} returned from Ole function: {1}", returnCode, functionName));
            }
        }

        /// <summary>
        /// Uses case-sensitive substring tests, and the first match wins in this order. For
        /// example, IO;XRAY returns IntraoralXray before the extraoral checks run, and text
        /// matching no test gives Other.
        /// </summary>
        private AssetCategory[] ImageTypeToAssetCategories(string imageType)
        {
            if (imageType.Contains("IO;XRAY"))
            {
                return new[] { AssetCategory.IntraoralXray };
            }

            if (imageType.Contains("PAN") || imageType.Contains("CEPH") || imageType.Contains("TWN"))
            {
                return new[] { AssetCategory.ExtraoralXray };
            }

            if (imageType.Contains("IO;StillCam") || imageType.Contains("IO;StreamCam"))
            {
                return new[] { AssetCategory.Photograph };
            }

            if (imageType.Contains("EO;Photo") || imageType.Contains("EO;StreamCam"))
            {
                return new[] { AssetCategory.ExtraoralColor };
            }

            return new[] { AssetCategory.Other };
        }
    }
}
