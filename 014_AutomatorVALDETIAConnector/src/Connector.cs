using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using VALDETIA.Pelnero.SmartImageConnector;
using Patient = Automator.Connector.Patient;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Automator.VALDETIAConnector
{
    /// <summary>
    /// Provides limited integration with DorroNia which allows
    /// retrieving details about digital image requests that have been received
    /// by DorroNia through Digital Dental Exchange.
    /// 
    /// To use this class, register a patient using the SelectPatient method. Once registered, the
    /// VALDETIA connector will pull the list of available image requests during calls to the RequestMetadata
    /// method.
    /// </summary>
    public class Connector : IConnector
    {
        /// <summary>
        /// The logger used by this application.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// Contains the CancellationTokenSource for the RequestMetadata tasks.
        /// Canceling this object cancels active searches.
        /// </summary>
        private CancellationTokenSource _requestMetadataCts = null;

        /// <summary>
        /// Contains the CancellationTokenSource for the RequestPreviews tasks.
        /// Canceling this object cancels active previews.
        /// </summary>
        private CancellationTokenSource _requestPreviewsCts = null;

        /// <summary>
        /// Contains the CancellationTokenSource for the RequestDiagnostics tasks.
        /// Canceling this object cancelse active diagnostics.
        /// </summary>
        private CancellationTokenSource _requestDiagnosticsCts = null;

        /// <summary>
        /// Stores the patient selected by the application.
        /// </summary>
        private Patient _patient = null;

        /// <summary>
        /// A private interface object that knows how to perform
        /// actions as instructed by the connector.
        /// </summary>
        private readonly ConnectorInterface _valdetiaInterface = new ConnectorInterface();

        /// <summary>
        /// Contains an array of CaseFile objects that where provided to the connector
        /// during the RequestMetadata call. Subsequent calls to RequestPreview,
        /// RequestDiagnostics, etc. are fulfilled by leveraging these files.
        /// </summary>
        private CaseFile[] _caseFiles = null;

        /// <summary>
        /// Synchronization locker for accessing the separate threads.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Acquires a lock and provides an array of CaseFile objects
        /// that were provided to the connector during the RequestMetadata
        /// call. If the RequestMetadata call fails, or is canceled, this
        /// array will be cleared and unavailable.
        /// </summary>
        private CaseFile[] CaseFiles
        {
            get
            {
                // The lock only makes the reference swap atomic; callers take one snapshot of the
                // array and work from it, so a later reassignment never changes an array already
                // being iterated.
                lock (_locker) { return _caseFiles; }
            }

            set
            {
                lock (_locker) { _caseFiles = value; }
            }
        }

        /// <summary>
        /// Constructs a new connector.
        /// </summary>
        public Connector() { ConfigureLogging(); }

        /// <summary>
        /// Configures the detailed application logging for this connector.
        /// </summary>
        private void ConfigureLogging()
        {
            // Get the path to the current user's AppData folder
            var userPath = IniSettingsUtility.UserAppDataPath;

            // Setup file and trace logging, if enabled
            if (ConnectorSettings.EnableLogging)
            {
                // Logger is static and shared by every Connector instance, so loggers are only
                // added when absent; otherwise each new connector would add another file and trace
                // logger and every line would be written twice or more.
                if (Logger.FindLogger("TraceLogger") == null)
                    Logger.AddLogger("TraceLogger", new TraceLogger());

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The {timestamp:yyyy_MM_dd} token is left for RollingFileLogger to fill, so
                    // each day gets its own file, for example VALDETIA_Connector_2024_03_07.txt in the
                    // user's AppData folder.
                    var fileLocation = Path.Combine(userPath, @"VALDETIA_Connector_{timestamp:yyyy_MM_dd}.txt");
                    var rollOverStrategy = new RollingFileLogger.RollOverDateStrategy(fileLocation);
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(rollOverStrategy));
                }
            }


            // Setup base logger data
            Logger.Application = "VALDETIA Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // Cleanup old rolling log files, which accumulate over time
            try
            {
                // This pattern must keep matching the file name built for the rolling logger, or
                // old logs stop being found and removed.
                var pattern = "VALDETIA_Connector_*.txt";
                var files = Directory.GetFiles(userPath, pattern).Where((logfilePath) =>
                {
                    // Age is measured from creation time, so a file created 30 or more days ago is
                    // deleted even if it was written to recently.
                    return (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30.0;
                });

                // Cleanup runs even when logging is disabled, so logs left from an earlier enabled
                // period still age out.
                foreach (var path in files) { File.Delete(path); }
            }
            catch (Exception ex) { Logger.LogError(ex); }
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="Guid"]' />
        public string Guid => @"095d0af0-2ffe-40d6-b319-04fb61fc3b1e";

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="ShortName"]' />
        public string ShortName => @"VALDETIA";

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="LongName"]' />
        public string LongName => @"Digital Dental Exchange (VALDETIA)";

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="ToolbarIcon"]' />
        public Bitmap ToolbarIcon => Properties.Resources.VALDETIA;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="AcquisitionCapabilities"]' />
        public AssetCategory[] AcquisitionCapabilities
        {
            get
            {
                return new AssetCategory[0];
            }
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="SetLicensingInformation"]' />
        public void SetLicensingInformation(string additionalInfo)
        {
            // N/A
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="SelectPatient"]' />
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);

            // Selecting a patient drops the cached case files, so previews, diagnostics and asset
            // loads fail until RequestMetadata has run again for this patient.
            _patient = patient;
            CaseFiles = null;
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="ClearPatient"]' />
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");

            // The cached case files are kept here, so asset lookups still resolve against the last
            // patient's metadata.
            _patient = null;
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestMetadata"]' />
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            // Unlike previews and diagnostics there is no in-progress check, so a second call
            // replaces the source; each run keeps its own source, and its continuation clears the
            // field only while the field still holds that source.
            var cts = new CancellationTokenSource();
            _requestMetadataCts = cts;

            var metadataReadyProgress = new Progress<AssetMetadata>((asset) =>
            {
                Logger.LogInfo("MetadataReady.");
                MetadataReady?.Invoke(this, asset);
            });

            var metadataErrorProgress = new Progress<Exception>((ex) =>
            {
                Logger.LogError("MetadataError.");
                MetadataError?.Invoke(this, ex);
            });

            // _patient is read inside the task, so a ClearPatient before it runs makes this fault
            // with a null reference, which surfaces through the continuation as MetadataError
            // followed by MetadataComplete.
            Task.Run(async () =>
            {
                // Get the practice id
                var practiceId = await _valdetiaInterface.GetPracticeId();
                Logger.LogInfo("Practice Id retrieved.");

                // Get the case list
                var cases = await _valdetiaInterface.GetCaseList(_patient.Guid, cts.Token);
                Logger.LogInfo("Case list retrieved.");
                
                // Request the individual case files
                var caseFiles = new List<CaseFile>();
                // A failure on one case is reported and skipped so the remaining cases still load;
                // only GetPracticeId or GetCaseList failures fault the whole task.
                foreach (var _case in cases)
                {
                    try
                    {
                        // Some cases don't have files. So we need to exclude those, otherwise
                        // this next step will just hang out and await forever.
                        if (_case.Files == 0)
                            continue;

                        // Some cases do have files, so query those
                        var _caseFiles = await _valdetiaInterface.GetCaseFiles(practiceId, _case, cts.Token);
                        // Files whose category cannot be determined are dropped here, which is why
                        // the later cast of AssetCategoryFromCaseFile to a non-nullable value
                        // cannot fail.
                        caseFiles.AddRange(_caseFiles.Select(caseFile =>
                        {
                            var category = AssetCategoryFromCaseFile(caseFile);
                            return new { category, caseFile };
                        }).Where(a => a.category != null).Select(a => a.caseFile));
                    }
                    catch (Exception ex) { metadataErrorProgress.Report(ex); }
                }

                // Store the case file array so we have casheful access to the details.
                CaseFiles = caseFiles.ToArray();
                foreach (var caseFile in caseFiles)
                {
                    // Metadata is reported only after CaseFiles is stored, so a handler that
                    // immediately asks for previews finds every reported GUID in the cache.
                    var category = (AssetCategory)AssetCategoryFromCaseFile(caseFile);
                    metadataReadyProgress.Report(new AssetMetadata()
                    {
                        Guid = caseFile.Details.ToGuid(),
                        Categories = new[] { category },
                        AcquisitionDate = DateTime.Parse(caseFile.Created),
                        ToothNumbers = new int[0],
                        IsAssetViewset = false,
                        AssetGuids = null,
                        IsDiagnosticAvailable = category == AssetCategory.Photo,
                        DiagnosticFormat = category == AssetCategory.Photo ? DataFormat.Bitmap : DataFormat.None
                    });
                }
            }, cts.Token).ContinueWith((task) =>
            {
                // The continuation runs on the caller's synchronization context, so
                // RequestMetadata must be called from a thread that has one (the UI thread);
                // clearing the field here is what lets CancelMetadataRequest become a no-op
                // afterwards.
                if (_requestMetadataCts == cts)
                    _requestMetadataCts = null;
                cts.Dispose();

                if (task.IsFaulted)
                {
                    Logger.LogInfo("MetadataError.");
                    Logger.LogError(task.Exception);
                    MetadataError?.Invoke(this, task.Exception);
                }

                // A faulted task is not canceled, so a fault raises MetadataError and then still
                // raises MetadataComplete; handlers should not treat Complete as success.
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

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="CancelMetadataRequest"]' />
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");
            _requestMetadataCts?.Cancel();
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="MetadataReady"]' />
        public event EventHandler<AssetMetadata> MetadataReady;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="MetadataError"]' />
        public event EventHandler<Exception> MetadataError;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="MetadataComplete"]' />
        public event EventHandler MetadataComplete;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="MetadataCancelled"]' />
        public event EventHandler MetadataCancelled;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestPreviews"]' />
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

            // Only one preview request may run at a time; the field is reset only in the
            // continuation, so a second call before it runs throws even after cancellation.
            if (_requestPreviewsCts != null)
            {
                Logger.LogWarning("Request previews token exists.");
                throw new Exception("Preview request is already in progress.");
            }

            _requestPreviewsCts = new CancellationTokenSource();

            var previewReadyProgress = new Progress<AssetPreview>((AssetPreview preview) =>
            {
                Logger.LogInfo("PreviewReady.");
                PreviewReady?.Invoke(this, preview);
            });

            var previewErrorProgress = new Progress<Exception>((Exception ex) =>
            {
                Logger.LogError("PreviewError.");
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
            });

            Task.Run(async () =>
            {
                var caseFiles = this.CaseFiles;

                foreach (string guid in guids)
                {
                    try
                    {
                        // First throws when the GUID is not in the snapshot (or the snapshot is
                        // null), and that is reported per GUID as a preview error rather than
                        // ending the loop.
                        var imageFile = await this._valdetiaInterface.GetCaseFilePreview((from cf in caseFiles where cf.Details.ToGuid() == guid select cf).First(),
                            this._requestPreviewsCts.Token);
                        previewReadyProgress.Report(new AssetPreview()
                        {
                            Guid = guid,
                            PreviewImage = BitmapUtility.LoadBitmapFromFile(imageFile),
                            AssetRects = null
                        });

                        // Clean up the downloaded CaseFilePreview.
                        File.Delete(imageFile);
                    }
                    catch (Exception ex)
                    {
                        previewErrorProgress.Report(ex);
                    }

                    // Cancellation is checked between items, after any error for the current GUID
                    // has been reported, so an item already in progress finishes first.
                    this._requestPreviewsCts.Token.ThrowIfCancellationRequested();
                }
            }, _requestPreviewsCts.Token).ContinueWith((task) =>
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

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="CancelPreviewsRequest"]' />
        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");
            _requestPreviewsCts?.Cancel();
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="PreviewReady"]' />
        public event EventHandler<AssetPreview> PreviewReady;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="PreviewError"]' />
        public event EventHandler<Exception> PreviewError;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="PreviewsComplete"]' />
        public event EventHandler PreviewsComplete;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="PreviewsCancelled"]' />
        public event EventHandler PreviewsCancelled;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestDiagnostics"]' />
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

            // Same single-request rule as previews, guarded by its own source so previews and
            // diagnostics can run at once.
            if (_requestDiagnosticsCts != null)
            {
                Logger.LogWarning("Request diagnostics token exists.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _requestDiagnosticsCts = new CancellationTokenSource();

            var diagnosticReadyProgress = new Progress<AssetDiagnostic>((AssetDiagnostic diagnostic) =>
            {
                Logger.LogInfo("DiagnosticReady");
                DiagnosticReady?.Invoke(this, diagnostic);
            });

            var diagnosticErrorProgress = new Progress<Exception>((Exception ex) =>
            {
                Logger.LogError("DiagnosticError.");
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
            });

            Task.Run(async () =>
            {
                var caseFiles = this.CaseFiles;

                foreach (string guid in guids)
                {
                    try
                    {
                        // Only Photo assets advertise a diagnostic in their metadata, but any GUID
                        // in the cache is still sent to GetCaseFileDiagnostic here.
                        var imageFile = await this._valdetiaInterface.GetCaseFileDiagnostic((from cf in caseFiles where cf.Details.ToGuid() == guid select cf).First(),
                            this._requestDiagnosticsCts.Token);
                        diagnosticReadyProgress.Report(new AssetDiagnostic()
                        {
                            Guid = guid,
                            DiagnosticImage = BitmapUtility.LoadBitmapFromFile(imageFile)
                        });

                        // Clean up the downloaded diagnostic file.
                        File.Delete(imageFile);
                    }
                    catch (Exception ex)
                    {
                        diagnosticErrorProgress.Report(ex);
                    }

                    // Checked after each item so the task ends as canceled, which routes the
                    // continuation to DiagnosticsCancelled instead of DiagnosticsComplete.
                    this._requestDiagnosticsCts.Token.ThrowIfCancellationRequested();
                }
            }, _requestDiagnosticsCts.Token).ContinueWith((task) =>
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

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="CancelDiagnosticsRequest"]' />
        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");
            _requestDiagnosticsCts?.Cancel();
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="DiagnosticReady"]' />
        public event EventHandler<AssetDiagnostic> DiagnosticReady;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="DiagnosticError"]' />
        public event EventHandler<Exception> DiagnosticError;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="DiagnosticsComplete"]' />
        public event EventHandler DiagnosticsComplete;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="DiagnosticsCancelled"]' />
        public event EventHandler DiagnosticsCancelled;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestAssetLoad"]' />
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);

            var caseFiles = this.CaseFiles;

            // Throws if the GUID is unknown or RequestMetadata has not completed since the last
            // SelectPatient, because the cache is then null or lacks the entry.
            this._valdetiaInterface.StartValdetia((from cf in caseFiles where cf.Details.ToGuid() == guid select cf).First());
        }

        /// <summary>
        /// Returns null for files this connector cannot show; such files are left out of the
        /// metadata entirely.
        /// </summary>
        private AssetCategory? AssetCategoryFromCaseFile(CaseFile caseFile)
        {
            // Look at the attached file extension to categorize it
            var ext = caseFile.Details.Src ?? string.Empty;
            var comparison = StringComparison.InvariantCultureIgnoreCase;

            if (ext.EndsWith(@".jpg", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".jpeg", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".png", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".gif", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".bmp", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".tif", comparison)) return AssetCategory.Photo;
            if (ext.EndsWith(@".tiff", comparison)) return AssetCategory.Photo;
            // STL and PLY surface models are reported under the CBCT category, which is the
            // category this connector uses for 3D assets.
            if (ext.EndsWith(@".stl", comparison)) return AssetCategory.CBCT;
            if (ext.EndsWith(@".ply", comparison)) return AssetCategory.CBCT;

            // Files held remotely are treated like 3D files
            if (!string.IsNullOrEmpty(caseFile.Details.Remote))
                return AssetCategory.CBCT;

            return null;
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestAcquisition"]' />
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            // N/A
        }

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="AcquisitionOccurred"]' />
        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <include file='..\Documentation\Clients\IConnector.xml' path='//member[@name="RequestIntegration"]' />
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);
            // Opens the exchange tool for the patient alone, without needing any metadata to have
            // been loaded first.
            _valdetiaInterface.StartValdetia(new VALDETIA.Pelnero.SmartImageConnector.Patient() { Guid = patient.Guid, FirstName = patient.FirstName, LastName = patient.LastName, DateOfBirth = patient.DateOfBirth });
        }

        /// <include file="..\Documentation\Clients\IConnector.xml" path="//member[@name='GetSettingsControl']/*" />
        public UserControl GetSettingsControl()
        {
            return null;
        }
    }
}
