/*
 * Connects the host's IConnector contract to a 3Shape Unite service through ThreeShapeClient. It
 * lists a patient's cases and attached images, serves previews and full images for them, and asks
 * Unite to open patients and cases. Metadata, preview and diagnostic requests each run on a worker
 * task guarded by their own CancellationTokenSource field, which is non-null only while a run of
 * that kind is in flight. Results reach subscribers through Progress<T> and a continuation
 * scheduled on the caller's synchronization context. The metadata run fills _attachedImageIds,
 * which the preview and diagnostic runs read to find the case of an image id, so metadata has to
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Automator.Connector;
using Automator.ThreeShapeConnector._3Shape;
using Automator.ThreeShapeConnector.Properties;
using Automator.Utility;
using BitFactory.Logging;

namespace Automator.ThreeShapeConnector
{
    public class Connector : IConnector
    {
        /// <summary>
        /// Static, so it is shared by every Connector instance and by FindClientsDialog.
        /// ConfigureLogging checks for each named logger before adding it, so constructing a second
        /// Connector does not register the loggers twice.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();
        /// <summary>
        /// Set by SelectPatient and read by RequestMetadata and RequestAssetLoad; it is null again
        /// after ClearPatient.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// Each request's token source is created when its run starts and is disposed and nulled in
        /// that run's continuation. A non-null value therefore means a run of that kind is still in
        /// progress, and a second request of the same kind throws.
        /// </summary>
        private CancellationTokenSource _requestMetadataCts;
        private CancellationTokenSource _requestPreviewsCts;
        private CancellationTokenSource _requestDiagnosticsCts;
        /// <summary>
        /// Extensions are compared after ToLower, so entries must stay lower case and keep their
        /// leading dot.
        /// </summary>
        private readonly string[] _supportedExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
        /// <summary>
        /// Maps an attached image id to its case id. The metadata worker writes it, the preview and
        /// diagnostic workers read it on other threads, and ClearPatient empties it, so every
        /// access takes a lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, string> _attachedImageIds = new Dictionary<string, string>();

        public Connector()
        {
            ConfigureLogging();
            ThreeShapeClient.Initialize();
        }

        /// <summary>
        /// Adds the trace and rolling file loggers only when EnableLogging is set. It then deletes
        /// connector log files in the user app-data folder whose creation time is 30 or more days
        /// old. A file created 31 days ago is removed and one created 29 days ago is kept. Cleanup
        /// runs even when logging is off. The first failure while listing or deleting stops the
        /// remaining deletions and is logged, not thrown.
        /// </summary>
        private void ConfigureLogging()
        {
            String applicationPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The file name keeps the 3Shape_Connector_ prefix and .txt suffix, so the
                    // files it produces match the pattern the cleanup below searches for.
                    Logger.AddLogger("RollingFileLogger",
                        new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(applicationPath,
                            "3Shape_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "3Shape Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            try
            {
                string[] files = Directory.GetFiles(applicationPath, "3Shape_Connector_*.txt");

                IEnumerable<string> files_to_delete = files.Where(logfilePath =>
                        DateTime.Now.Subtract(File.GetCreationTime(logfilePath)).TotalDays >= 30);

                foreach (string file in files_to_delete)
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public string Guid => "31eef823-46ed-4b36-a254-4d12f13aad86";
        public string ShortName => "3Shape Unite";
        public string LongName => "3Shape Unite";
        public Bitmap ToolbarIcon => Resources.Icon;

        public AssetCategory[] AcquisitionCapabilities => new[] {AssetCategory.Radiograph, AssetCategory.ThreeDeeModel};

        public void SetLicensingInformation(string additionalInfo)
        {
        }

        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            _patient = patient;
        }

        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
            lock (_attachedImageIds)
            {
                _attachedImageIds.Clear();
            }
        }

        /// <summary>
        /// Throws at once if a metadata run is already in flight. Otherwise, on a worker task, it
        /// fetches the selected patient's cases and reports one ThreeDeeModel asset per case,
        /// followed by one Radiograph asset for each attached image with a supported extension.
        /// SelectPatient must be called first: _patient is dereferenced inside the task, so a null
        /// patient ends the run faulted.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");
            if (_requestMetadataCts != null)
            {
                Logger.LogWarning("Metadata cancellation token exists.");
                throw new Exception("Metadata request is already in progress");
            }

            _requestMetadataCts = new CancellationTokenSource();

            // Progress<T> captures the synchronization context current at this point, so
            // MetadataReady handlers run on the caller's context rather than on the worker thread.
            IProgress<AssetMetadata> metadataReadyProgress = new Progress<AssetMetadata>(asset =>
            {
                Logger.LogInfo("MetadataReady.");
                MetadataReady?.Invoke(this, asset);
            });

            // TaskScheduler.FromCurrentSynchronizationContext throws on a thread without a
            // synchronization context, so requests are expected to come from a thread that has
            // one, such as the UI thread.
            Task.Run(async () =>
                    {
                        var cases = await ThreeShapeClient.GetCasesInformation(_patient.Guid, _requestMetadataCts.Token);
                        // Finding no cases is not an error. The run returns normally, and the
                        // continuation raises MetadataComplete without any MetadataReady.
                        if (cases.Cases == null || cases.Cases.Length == 0)
                        {
                            Logger.LogInfo("No cases were found for the patient.");
                            return;
                        }

                        // Throwing with the same token that was passed to Task.Run makes the task
                        // end cancelled instead of faulted.
                        _requestMetadataCts.Token.ThrowIfCancellationRequested();

                        foreach (var caseInfo in cases.Cases)
                        {
                            metadataReadyProgress.Report(new AssetMetadata
                            {
                                Guid = caseInfo.CaseId,
                                AcquisitionDate = caseInfo.CaseCreationDate,
                                Categories = new[] {AssetCategory.ThreeDeeModel},
                                ToothNumbers = new int[] { },
                                IsDiagnosticAvailable = false,
                                DiagnosticFormat = DataFormat.None,
                                IsAssetViewset = false,
                                AssetGuids = null
                            });

                            if (caseInfo.AttachedImages != null && caseInfo.AttachedImages.Length > 0)
                            {
                                foreach (var image in caseInfo.AttachedImages)
                                {
                                    // Matching ignores case: "scan.PNG" gives ".png" and is
                                    // accepted, while "notes.pdf" is skipped with a log entry.
                                    var ext = Path.GetExtension(image.Name).ToLower();
                                    if (_supportedExtensions.Contains(ext) == false)
                                    {
                                        Logger.LogInfo($"Skipping unsupported image extension: {ext}");
                                    }
                                    else
                                    {
                                        lock (_attachedImageIds)
                                        {
                                            // An image id that is seen again keeps the first case
                                            // id recorded for it, but its asset is still reported
                                            // again.
                                            if (_attachedImageIds.ContainsKey(image.Id) == false)
                                                _attachedImageIds.Add(image.Id, caseInfo.CaseId);
                                        }
                                        // These ids are marked diagnostic-capable because
                                        // RequestDiagnostics can fetch their full image through
                                        // the case id stored above.
                                        metadataReadyProgress.Report(new AssetMetadata
                                        {
                                            Guid = image.Id,
                                            AcquisitionDate = caseInfo.CaseCreationDate,
                                            Categories = new[] {AssetCategory.Radiograph},
                                            ToothNumbers = new int[] { },
                                            IsDiagnosticAvailable = true,
                                            DiagnosticFormat = DataFormat.Bitmap,
                                            IsAssetViewset = false,
                                            AssetGuids = null
                                        });
                                    }
                                }
                            }

                            // Cancellation is checked only between cases, so a case that has
                            // already started still reports all of its assets.
                            _requestMetadataCts.Token.ThrowIfCancellationRequested();
                        }
                    }, _requestMetadataCts.Token)
                    .ContinueWith(task =>
                    {
                        // This runs on the caller's context. Clearing the field before raising the
                        // events lets a handler start a new metadata request.
                        _requestMetadataCts.Dispose();
                        _requestMetadataCts = null;

                        // A faulted run raises MetadataError and then also MetadataComplete,
                        // because only a cancelled run takes the other branch.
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
        /// This only signals the token. The run stops at its next check, and the field is cleared
        /// in the continuation, so a new request made before then still throws.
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
        /// Uses the same single-run guard and event flow as RequestMetadata. An id that a metadata
        /// run recorded as an attached image is downloaded and shrunk to a thumbnail sized by
        /// CalculateThumbnailSize within 640x480. Any other id, such as a case id, gets the toolbar
        /// icon as its preview. An exception for one id is reported through PreviewError, and the
        /// loop moves on to the next id.
        /// </summary>
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");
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

            Task.Run(async () =>
                    {
                        foreach (string guid in guids)
                        {
                            try
                            {
                                Bitmap bitmap;
                                string previewCaseId;
                                bool isAttached;
                                lock (_attachedImageIds)
                                {
                                    // The lock covers only the lookup and is not held during the
                                    // download.
                                    isAttached = _attachedImageIds.TryGetValue(guid, out previewCaseId);
                                }
                                if (isAttached)
                                {
                                    // The decoded full image is disposed once the thumbnail
                                    // exists, so only the thumbnail leaves this block.
                                    using (var acquiredImage = BitmapUtility.LoadBitmapFromBytes(
                                        await ThreeShapeClient.GetAttachedImage(previewCaseId, guid,
                                            _requestPreviewsCts.Token)))
                                    {
                                        bitmap = BitmapUtility.CreateThumbnail(acquiredImage,
                                            BitmapUtility.CalculateThumbnailSize(acquiredImage.Size, new Size(640, 480)), false);
                                    }
                                }
                                else
                                {
                                    bitmap = Resources.Icon;
                                }

                                previewReadyProgress.Report(new AssetPreview
                                {
                                    Guid = guid, AssetRects = null, PreviewImage = bitmap
                                });
                            }
                            catch (Exception ex)
                            {
                                // This catch also takes an OperationCanceledException from the
                                // download, so a cancelled download is reported as a PreviewError
                                // before the check below ends the run as cancelled.
                                previewErrorProgress.Report(ex);
                            }

                            _requestPreviewsCts.Token.ThrowIfCancellationRequested();
                        }
                    }, _requestPreviewsCts.Token)
                    .ContinueWith(task =>
                    {
                        _requestPreviewsCts.Dispose();
                        _requestPreviewsCts = null;

                        // As with metadata, a faulted run raises both PreviewError and
                        // PreviewsComplete.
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
        /// Fetches the full image bytes for each id and reports them decoded as a bitmap, with the
        /// same guard and event flow as the other requests. Only ids recorded in _attachedImageIds
        /// by a metadata run can succeed.
        /// </summary>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");
            if (_requestDiagnosticsCts != null)
            {
                Logger.LogWarning("Request Diagnostics token exists.");
                throw new Exception("Diagnostic request is already in progress");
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

            Task.Run(async () =>
                    {
                        foreach (string guid in guids)
                        {
                            try
                            {
                                // The indexer throws KeyNotFoundException for an id missing from
                                // the map. The catch below turns that into a per-id
                                // DiagnosticError. The token is checked after each id, so a
                                // cancellation ends the run as cancelled.
                                string diagnosticCaseId;
                                lock (_attachedImageIds)
                                {
                                    diagnosticCaseId = _attachedImageIds[guid];
                                }
                                byte[] bytes = await ThreeShapeClient.GetAttachedImage(diagnosticCaseId, guid,
                                    _requestDiagnosticsCts.Token);
                                diagnosticReadyProgress.Report(new AssetDiagnostic
                                {
                                    Guid = guid, DiagnosticImage = BitmapUtility.LoadBitmapFromBytes(bytes)
                                });
                            }
                            catch (OperationCanceledException) when (_requestDiagnosticsCts.Token.IsCancellationRequested)
                            {
                                // The filter matches only when this run's token was cancelled.
                                // Rethrowing keeps a cancellation from being reported as a per-id
                                // DiagnosticError, while an OperationCanceledException from any
                                // other source falls through to the general catch.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                diagnosticErrorProgress.Report(ex);
                            }

                            _requestDiagnosticsCts.Token.ThrowIfCancellationRequested();
                        }
                    }, _requestDiagnosticsCts.Token)
                    .ContinueWith(task =>
                    {
                        _requestDiagnosticsCts.Dispose();
                        _requestDiagnosticsCts = null;

                        // A faulted run raises DiagnosticError and then DiagnosticsComplete.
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
        /// Opens the given case in Unite for the patient chosen through SelectPatient. Both client
        /// calls share one deadline of CommandTimeout seconds, and each gets the time left: with 15
        /// seconds and a patient step that takes 4, SelectCase gets about 11. Failures are only
        /// logged, and the caller sees no exception or event.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);
            try
            {
                var deadline = DateTime.Now + TimeSpan.FromSeconds(ConnectorSettings.CommandTimeout);
                string unitePatientId = ThreeShapeClient.CreateAndSelectPatient(deadline - DateTime.Now, _patient);
                ThreeShapeClient.SelectCase(deadline - DateTime.Now, unitePatientId, guid);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Error during asset load request: " + ex.Message);
                Logger.LogInfo(ex);
            }
        }

        /// <summary>
        /// Creates a case in Unite for the given patient under the same shared deadline as
        /// RequestAssetLoad. From the request, only AcquisitionPreset is read, for the log line.
        /// Errors are logged, not raised.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);
            try
            {
                var deadline = DateTime.Now + TimeSpan.FromSeconds(ConnectorSettings.CommandTimeout);
                string unitePatientId = ThreeShapeClient.CreateAndSelectPatient(deadline - DateTime.Now, patient);
                ThreeShapeClient.CreateCase(deadline - DateTime.Now, unitePatientId, patient.Guid);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Error during acquisition request: " + ex.Message);
                Logger.LogInfo(ex);
            }
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Creates or selects the patient in Unite, giving this single call the whole
        /// CommandTimeout. Errors are logged, not raised.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);
            try
            {
                ThreeShapeClient.CreateAndSelectPatient(TimeSpan.FromSeconds(ConnectorSettings.CommandTimeout), patient);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Error during integration: " + ex.Message);
                Logger.LogInfo(ex);
            }
        }

        public UserControl GetSettingsControl()
        {
            return new SettingsControl();
        }
    }
}
