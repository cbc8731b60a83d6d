/*
 * Connects the application to a remote radiograph-analysis service over HTTP. ValidateLicense
 * loads the endpoints and the partner and location credentials, and SelectPatient sets the patient
 * whose guid and details go into each request. GetAvailableModels uses image metadata and patient
 * age to decide which models an image may use. RequestAnalysis fetches results the service already
 * holds, and SubmitForAnalysis uploads PNG images and asks for new analyses; both run on
 * background tasks, fill a shared cache keyed by each pair's hash key and raise events on the
 * caller's synchronization context. Each call that uses the bearer token first runs
 * RefreshLocationAccessToken, and ClearPatient cancels pending work and empties the cache.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.IO;
using BitFactory.Logging;
using Automator.Connector;
using Automator.Utility;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Diagnostics;
using System.Linq;
using Automator.Pelnero;
using Patient = Automator.Pelnero.Patient;
using System.Threading;
using System.Drawing;

namespace Automator.Sydatra
{
    public class SydatraClient
    {
        /// <summary>
        /// Models an image may receive results for. GetAvailableModels picks them per image, and
        /// any part of an analysisResult for a model not picked is set to null before it is cached
        /// or reported.
        /// </summary>
        public enum AvailableModels
        {
            Caries,
            RBL
        }

        /// <summary>
        /// Couples an image with the models allowed for it, so a returned analysisResult can be
        /// trimmed to those models.
        /// </summary>
        public class AnalysisRequestPair
        {
            public ConnectorAssetPair RequestPair { get; set; }
            public AvailableModels[] AllowedModels { get; set; }
        }

        /// <summary>
        /// Set to true by ValidateLicense when an alternate credentials file exists or the license
        /// is active, and set to false when the license is inactive or the check throws.
        /// </summary>
        public bool IsAIAvailable
        {
            get;
            private set;
        }

        /// <summary>
        /// Raised on the synchronization context that called RequestAnalysis, carrying every
        /// returned analysis after trimming and caching.
        /// </summary>
        public event EventHandler<AIAnalysisOnImage[]> RequestAnalysisComplete;
        public event EventHandler<AggregateException> RequestAnalysisErrored;

        /// <summary>
        /// Raised once per finished image through a Progress&lt;T&gt; created in SubmitForAnalysis,
        /// so handlers run on the context that made that call.
        /// </summary>
        public event EventHandler<AIAnalysisOnImage> SubmitAnalysisComplete;
        /// <summary>
        /// Carries the hash key of the pair whose upload or analysis ended by cancellation, which
        /// is how a per-step timeout shows up.
        /// </summary>
        public event EventHandler<string> SubmitAnalysisTimeout;
        public event EventHandler<AggregateException> SubmitAnalysisErrored;

        private CompositeLogger Logger { get; }
        private LicenseManager LicenseManager { get; }
        private bool EnableDebugLogging { get; }

        /// <summary>
        /// Base address for the API calls, with "/external" appended; ValidateLicense replaces it
        /// when an alternate credentials file exists.
        /// </summary>
        private string Endpoint { get; set; }
        private string LaunchEndpoint { get; set; }
        private string PartnerIdentifier { get; set; }

        /// <summary>
        /// Filled only by ValidateLicense. Every request URI and the token request use these
        /// values, so ValidateLicense must finish before any service call.
        /// </summary>
        private string SydatraOrganizationId { get; set; }
        private string SydatraLocationId { get; set; }
        private string SydatraLocationSecret { get; set; }

        /// <summary>
        /// Bearer token and its local expiry time, written only by RefreshLocationAccessToken after
        /// a successful token response.
        /// </summary>
        private string LocationAccessToken { get; set; }
        private DateTime LocationAccessTokenExpiration { get; set; }

        private JavaScriptSerializer _jss = new JavaScriptSerializer();
        private HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// The token is renewed once five minutes or less of its lifetime remain.
        /// </summary>
        private TimeSpan _tokenExpirationWindow = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Guards _imageAnalysisCache and _analysisSubmissionPairList, which the background tasks
        /// and the parallel workers read and write.
        /// </summary>
        private object _locker = new object();

        /// <summary>
        /// Current patient. The request builders read its guid and details, and IsOfAge reads its
        /// birth date.
        /// </summary>
        private Patient Patient { get; set; }

        /// <summary>
        /// Analyses keyed by pair hash key. The same key is sent to the service as the image's
        /// external id and comes back as externalOriginalImageId.
        /// </summary>
        private Dictionary<string, AIAnalysisOnImage> _imageAnalysisCache = new Dictionary<string, AIAnalysisOnImage>();
        /// <summary>
        /// Sources of the running request and submission tasks, kept so ClearPatient can cancel
        /// them; each task's continuation removes and disposes its own source.
        /// </summary>
        private List<CancellationTokenSource> _analysisRequestCtsList = new List<CancellationTokenSource>();
        private List<CancellationTokenSource> _analysisSubmissionCtsList = new List<CancellationTokenSource>();
        /// <summary>
        /// Hash keys of pairs that are being uploaded or analyzed right now, so a second
        /// SubmitForAnalysis skips a pair that is already in flight.
        /// </summary>
        private List<string> _analysisSubmissionPairList = new List<string>();
           
        public SydatraClient(CompositeLogger logger, LicenseManager licenseManager)
        {
            this.Logger = logger;
            this.LicenseManager = licenseManager;

            // Read once here; LogInfo checks it on every call.
            EnableDebugLogging = AutomatorSettings.EnableSydatraLogging;
            Endpoint = AutomatorSettings.SydatraEndpoint + "/external";
            LaunchEndpoint = AutomatorSettings.SydatraLaunchEndpoint + "/#/external";
            PartnerIdentifier = AutomatorSettings.SydatraPartnerIdentifier;

            LogInfo($"Initialized Sydatra Client with endpoint: {Endpoint} Launch endpoint: {LaunchEndpoint}");
            LogInfo($"PartnerIdentifier: {PartnerIdentifier}");
        }

        /// <summary>
        /// Credentials come from one of two sources. If the alternate credentials file exists, it
        /// supplies the endpoints, the partner id and the location credentials, and AI is enabled
        /// without asking the license manager. Otherwise the license manager is queried, and only
        /// an active license sets the credentials. No exception leaves this method, so callers only
        /// read IsAIAvailable afterwards.
        /// </summary>
        public async Task ValidateLicense()
        {
            Logger.LogInfo("Retrieving Sydatra account status.");

            if (SydatraAlternateCredentials.DoesAlternateCredentialsFileExist)
            {
                Logger.LogInfo("Licensing with alternate credentials file.");

                Endpoint = SydatraAlternateCredentials.SydatraEndpoint + "/external";
                LaunchEndpoint = SydatraAlternateCredentials.SydatraLaunchEndpoint + "/#/external";
                PartnerIdentifier = SydatraAlternateCredentials.SydatraPartnerIdentifier;

                LogInfo($"Initialized Sydatra Client with endpoint: {Endpoint} Launch endpoint: {LaunchEndpoint}");
                LogInfo($"PartnerIdentifier: {PartnerIdentifier}");

                SydatraOrganizationId = SydatraAlternateCredentials.SydatraOrganizationId;
                SydatraLocationId = SydatraAlternateCredentials.SydatraLocationId;
                SydatraLocationSecret = SydatraAlternateCredentials.SydatraLocationSecret;

                // The location secret is masked in this log line.
                LogInfo($"Setting SydatraOrganizationId: {SydatraOrganizationId} VideoLocationId: {SydatraLocationId} SydatraLocationSecret: ********");

                IsAIAvailable = true;

                return;
            }

            try
            {
                await LicenseManager.ValidateSydatraLicense();

                if (LicenseManager.IsSydatraLicensed)
                {
                    Logger.LogInfo("Sydatra account is active.");

                    SydatraOrganizationId = LicenseManager.SydatraOrganizationId;
                    SydatraLocationId = LicenseManager.SydatraLocationId;
                    SydatraLocationSecret = LicenseManager.SydatraLocationSecret;

                    LogInfo($"Setting SydatraOrganizationId: {SydatraOrganizationId} VideoLocationId: {SydatraLocationId} SydatraLocationSecret: ********");

                    IsAIAvailable = true;
                }
                else
                {
                    Logger.LogInfo("Sydatra account is not active.");

                    IsAIAvailable = false;
                }
            }
            catch (Exception ex)
            {
                // Any licensing failure is logged and turns AI off instead of propagating to the
                // caller.
                Logger.LogError("Error retrieving AI licensing information: " + ex.Message);
                Logger.LogError(ex);

                IsAIAvailable = false;
            }
        }

        /// <summary>
        /// When a patient is already set, ClearPatient runs first, so cached results and running
        /// work for that patient cannot mix with results for the new one.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            if (this.Patient != null)
            {
                ClearPatient();
            }

            LogInfo($"Setting patient with id: {patient.PatGuid}");

            this.Patient = patient;
        }

        public void ClearPatient()
        {
            LogInfo("Clearing patient.");

            // The order is: drop the patient, empty the cache, cancel and forget the request
            // sources, then the submission sources, then empty the in-flight keys. Cancelled tasks
            // still run their continuations, whose Remove on the emptied list finds nothing.
            this.Patient = null;

            lock (_locker)
            {
                _imageAnalysisCache.Clear();
            }

            foreach (CancellationTokenSource cts in _analysisRequestCtsList)
            {
                cts.Cancel();
            }

            _analysisRequestCtsList.Clear();

            foreach (CancellationTokenSource cts in _analysisSubmissionCtsList)
            {
                cts.Cancel();
            }

            _analysisSubmissionCtsList.Clear();

            lock (_locker)
            {
                _analysisSubmissionPairList.Clear();
            }
        }

        /// <summary>
        /// An image is a candidate when at least one model applies to it.
        /// </summary>
        public bool IsAICandidate(ConnectorMetadata metadata)
        {
            return (GetAvailableModels(metadata).Length > 0);
        }

        public AvailableModels[] GetAvailableModels(ConnectorMetadata metadata)
        {
            // Only single, non-viewset radiographs whose diagnostic data is available as a bitmap
            // qualify; anything else gets an empty array.
            if (metadata.IsDiagnosticAvailable &&
                metadata.DiagnosticFormat == DataFormat.Bitmap &&
                !metadata.IsAssetViewset &&
                metadata.Categories.Contains(AssetCategory.Radiograph))
            {
                List<AvailableModels> models = new List<AvailableModels>();

                // Caries needs a bitewing and an age of at least 22 years; RBL needs at least 12
                // years and either a bitewing or a periapical. For example, a bitewing with teeth
                // 16 and 46 from a 25-year-old gets Caries and RBL, the same image at age 15 gets
                // only RBL, and a periapical of teeth 11 and 21 at age 30 gets only RBL.
                if (IsOfAge(metadata, 22) && IsBitewing(metadata))
                {
                    models.Add(AvailableModels.Caries);
                }

                if (IsOfAge(metadata, 12))
                {
                    if (IsBitewing(metadata) || IsPeriapical(metadata))
                    {
                        models.Add(AvailableModels.RBL);
                    }
                }

                return models.ToArray();
            }

            return Array.Empty<AvailableModels>();
        }

        /// <summary>
        /// Returns the code sent as radiographType in the analysis request. An image that fits
        /// neither rule gives an empty string: teeth 16 and 36, for example, are not on the same
        /// side and not in a single arch.
        /// </summary>
        public string GetRadiographType(ConnectorMetadata metadata)
        {
            if (IsBitewing(metadata))
            {
                return "BW";
            }
            else if (IsPeriapical(metadata))
            {
                return "PA";
            }

            return string.Empty;
        }

        /// <summary>
        /// Age is measured at the image's acquisition date, not today. With SydatraSubmitAllAges
        /// set, every image passes.
        /// </summary>
        private bool IsOfAge(ConnectorMetadata metadata, int years)
        {
            if (AutomatorSettings.SydatraSubmitAllAges)
            {
                return true;
            }

            // Birth dates earlier than the minimum SQL Server datetime value fail the check, so
            // such patients get no models unless all ages are allowed.
            if (Patient.DateOfBirth < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                return false;
            }

            TimeSpan diff = metadata.AcquisitionDate - Patient.DateOfBirth;

            // Years are counted as 365 days: 22 years means at least 8030 days between birth and
            // acquisition, so an image taken 8029 days after birth fails.
            return ((diff) >= TimeSpan.FromDays(365 * years));
        }

        /// <summary>
        /// Two-digit tooth numbers are used, where the first digit is the quadrant and the second
        /// is the position. A bitewing needs a tooth at position 4 to 8 in both the upper and the
        /// lower quadrant of the same side. Teeth 16 and 46 (right side) match; teeth 16 and 26
        /// (both upper) do not.
        /// </summary>
        private bool IsBitewing(ConnectorMetadata metadata)
        {
            int[] upperRight = new int[] { 14, 15, 16, 17, 18 };
            int[] lowerRight = new int[] { 44, 45, 46, 47, 48 };
            int[] upperLeft = new int[] { 24, 25, 26, 27, 28 };
            int[] lowerLeft = new int[] { 34, 35, 36, 37, 38 };

            return (
                    (metadata.ToothNumbers.Any(t => upperRight.Contains(t)) &&
                     metadata.ToothNumbers.Any(t => lowerRight.Contains(t))) ||
                    (metadata.ToothNumbers.Any(t => upperLeft.Contains(t)) &&
                     metadata.ToothNumbers.Any(t => lowerLeft.Contains(t)))
                   );
        }

        /// <summary>
        /// A periapical has every tooth in the upper arch or every tooth in the lower arch: 11 and
        /// 21 match, 16 and 46 do not. An empty tooth list matches, because All is true for an
        /// empty sequence, while IsBitewing is false for it.
        /// </summary>
        private bool IsPeriapical(ConnectorMetadata metadata)
        {
            int[] upper = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 21, 22, 23, 24, 25, 26, 27, 28 };
            int[] lower = new int[] { 41, 42, 43, 44, 45, 46, 47, 48, 31, 32, 33, 34, 35, 36, 37, 38 };

            return (metadata.ToothNumbers.All(t => upper.Contains(t)) || metadata.ToothNumbers.All(t => lower.Contains(t)));
        }

        public void LaunchSydatra(ConnectorAssetPair pair)
        {
            LogInfo("Launching to Sydatra.");

            // The pair hash key serves as the image id, the same id used when the image was
            // uploaded. Patient must be set.
            string uri = $"{LaunchEndpoint}?patientid={Patient.PatGuid}&imageid={pair.GetHashKey()}";

            LogInfo("Start process with URI: " + uri);

            var psi = new ProcessStartInfo(uri)
            {
                UseShellExecute = true
            };

            // With UseShellExecute the operating system opens the URI with the handler registered
            // for its scheme, instead of treating it as an executable path.
            Process.Start(psi);
        }

        public bool HasCachedAnalysis(ConnectorAssetPair pair)
        {
            lock (_locker)
            {
                return _imageAnalysisCache.ContainsKey(pair.GetHashKey());
            }
        }

        /// <summary>
        /// Indexes the dictionary directly, so it throws KeyNotFoundException for a pair that is
        /// not cached; check HasCachedAnalysis first.
        /// </summary>
        public AIAnalysisOnImage GetCachedAnalysis(ConnectorAssetPair pair)
        {
            lock (_locker)
            {
                return _imageAnalysisCache[pair.GetHashKey()];
            }
        }

        /// <summary>
        /// Fetches analyses the service already holds, without uploading anything. The work runs on
        /// a thread-pool task. The continuation is scheduled with
        /// FromCurrentSynchronizationContext, so this must be called from a thread that has a
        /// synchronization context, such as a UI thread; otherwise that call throws.
        /// </summary>
        public void RequestAnalysis(AnalysisRequestPair[] requestPairs)
        {
            LogInfo($"Requesting cached analysis for {requestPairs.Length} images.");

            CancellationTokenSource requestCts = new CancellationTokenSource();
            // Registered so that ClearPatient can cancel this request when the patient changes.
            _analysisRequestCtsList.Add(requestCts);

            Task.Run(async () =>
            {
                GetAIAnalysisResponse result = await GetImageAnalysis(requestPairs, requestCts.Token);

                lock (_locker)
                {
                    // Each returned analysis is matched back to its request by hash key and
                    // trimmed to that request's allowed models. For example, a request allowing
                    // only RBL has its caries result cleared. Analyses with no matching request or
                    // no analysisResult are cached unchanged.
                    foreach (AIAnalysisOnImage analysis in result.aiAnalysisOnImages)
                    {
                        var request = requestPairs.FirstOrDefault(p => p.RequestPair.GetHashKey() == analysis.externalOriginalImageId);

                        if (analysis.analysisResult != null && request != null)
                        {
                            if (!request.AllowedModels.Contains(AvailableModels.Caries))
                            {
                                analysis.analysisResult.caries = null;
                            }

                            if (!request.AllowedModels.Contains(AvailableModels.RBL))
                            {
                                analysis.analysisResult.rbl = null;
                            }
                        }

                        // Overwrites any earlier entry for the same image, including one written
                        // by SubmitForAnalysis.
                        _imageAnalysisCache[analysis.externalOriginalImageId] = analysis;
                    }
                }

                return result;
            }, requestCts.Token).ContinueWith(task =>
            {
                // Runs whatever the outcome, because no continuation options are given. A fault
                // raises RequestAnalysisErrored, a cancellation is only logged, and a success
                // raises RequestAnalysisComplete with the trimmed array.
                _analysisRequestCtsList.Remove(requestCts);
                requestCts.Dispose();
                requestCts = null;

                if (task.IsFaulted)
                {
                    Logger.LogError("Error retrieving AI Analysis.");
                    Logger.LogError(task.Exception);
                    RequestAnalysisErrored?.Invoke(this, task.Exception);
                }
                else if (task.IsCanceled)
                {
                    LogInfo("Request analysis task was cancelled.");
                }
                else
                {
                    LogInfo("Request analysis task completed.");
                    
                    RequestAnalysisComplete?.Invoke(this, task.Result.aiAnalysisOnImages);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The arrays run in parallel: index i of viewsetPairs, radiographTypes, acquisitionDates
        /// and images belongs to requestPairs[i], so each needs at least requestPairs.Length
        /// entries. Each image is checked against the in-flight keys, uploaded as PNG, analyzed,
        /// trimmed to its allowed models, cached and reported. forceAnalysis is sent with every
        /// image in the call.
        /// </summary>
        public void SubmitForAnalysis(AnalysisRequestPair[] requestPairs, ConnectorAssetPair[] viewsetPairs, string[] radiographTypes, DateTime[] acquisitionDates, Bitmap[] images, bool forceAnalysis = false)
        {
            LogInfo($"Submitting {requestPairs.Length} images for analysis.");

            CancellationTokenSource requestCts = new CancellationTokenSource();
            _analysisSubmissionCtsList.Add(requestCts);

            // Progress<T> captures the current synchronization context when it is built, so Report
            // calls from worker threads post these handlers back to the calling thread.
            IProgress<AIAnalysisOnImage> analysisProgress = new Progress<AIAnalysisOnImage>((analysis) =>
            {
                LogInfo("Image analysis complete.");
                
                SubmitAnalysisComplete?.Invoke(this, analysis);
            });

            IProgress<string> analysisTimeout = new Progress<string>((pairHashKey) =>
            {
                LogInfo("Image submission task timed out.");

                SubmitAnalysisTimeout?.Invoke(this, pairHashKey);
            });

            Task.Run(() =>
            {
                // The shared token stops iterations that have not started. Through the Wait calls
                // below, it also interrupts the waits of iterations that are running.
                Parallel.For(0, requestPairs.Length, new ParallelOptions() { CancellationToken = requestCts.Token }, (i) =>
                {
                    string pairHashKey = requestPairs[i].RequestPair.GetHashKey();

                    // The check and the add happen under one lock, so two submissions of the same
                    // pair cannot both get past this point.
                    lock (_locker)
                    {
                        if (_analysisSubmissionPairList.Contains(pairHashKey))
                        {
                            LogInfo("Analysis already submitted for request pair: " + pairHashKey);
                            return;
                        }

                        _analysisSubmissionPairList.Add(pairHashKey);
                    }

                    CancellationTokenSource uploadCts = null;
                    CancellationTokenSource analysisCts = null;

                    try
                    {
                        // The upload and the analysis request each get their own timeout of
                        // SydatraSubmissionTimeout seconds. A slow upload does not shorten the
                        // analysis budget.
                        uploadCts = new CancellationTokenSource(TimeSpan.FromSeconds(AutomatorSettings.SydatraSubmissionTimeout));
                        
                        Task task = UploadImageForAnalysis(pairHashKey, images[i], uploadCts.Token);
                        // Waiting on requestCts.Token lets ClearPatient abandon the wait, while
                        // uploadCts limits the upload itself. An upload stopped by its timeout
                        // ends cancelled, and Wait then throws an AggregateException wrapping
                        // TaskCanceledException, which the catch turns into a timeout report.
                        task.Wait(requestCts.Token);

                        if (task.Status != TaskStatus.RanToCompletion)
                        {
                            return;
                        }

                        analysisCts = new CancellationTokenSource(TimeSpan.FromSeconds(AutomatorSettings.SydatraSubmissionTimeout));

                        // The viewset pair's hash key is sent as examId. The image pair's hash key
                        // is sent as the image id, matching the id registered during the upload.
                        Task<AnalyzeImageResponse> analysisTask = RequestImageAnalysis(viewsetPairs[i].GetHashKey(), pairHashKey, radiographTypes[i], acquisitionDates[i], forceAnalysis, analysisCts.Token);
                        analysisTask.Wait(requestCts.Token);

                        if (analysisTask.Status != TaskStatus.RanToCompletion)
                        {
                            return;
                        }

                        AnalyzeImageResponse response = analysisTask.Result;

                        AIAnalysisOnImage analysis = new AIAnalysisOnImage()
                        {
                            externalOriginalImageId = pairHashKey,
                            analysisResult = response.analysisResult,
                            analysisState = response.analysisState,
                            detectedImageType = response.detectedImageType,
                            sydatraErrorCode = response.sydatraErrorCode,
                            sydatraErrorMessage = response.sydatraErrorMessage
                        };

                        // The same trimming as in RequestAnalysis, so cached and reported results
                        // never include a model that GetAvailableModels ruled out for this image.
                        if (analysis.analysisResult != null)
                        {
                            if (!requestPairs[i].AllowedModels.Contains(AvailableModels.Caries))
                            {
                                analysis.analysisResult.caries = null;
                            }

                            if (!requestPairs[i].AllowedModels.Contains(AvailableModels.RBL))
                            {
                                analysis.analysisResult.rbl = null;
                            }
                        }

                        // Written before reporting, so a SubmitAnalysisComplete handler can
                        // already read the result through GetCachedAnalysis.
                        lock (_locker)
                        {
                            _imageAnalysisCache[analysis.externalOriginalImageId] = analysis;
                        }

                        analysisProgress.Report(analysis);
                    }
                    catch (Exception ex)
                    {
                        // Only cancellation, thrown directly or wrapped, becomes a timeout report.
                        // Any other failure is rethrown, fails Parallel.For and ends in
                        // SubmitAnalysisErrored. A rethrow also skips the key removal below, which
                        // the continuation then performs.
                        if (ex is TaskCanceledException || ((ex as AggregateException)?.GetBaseException() is TaskCanceledException))
                        {
                            analysisTimeout.Report(pairHashKey);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs on every path, including the early returns and the rethrow.
                        uploadCts?.Dispose();
                        analysisCts?.Dispose();
                    }

                    // Frees the pair after a success or a timeout, so a later call can submit it
                    // again.
                    lock (_locker)
                    {
                        _analysisSubmissionPairList.Remove(pairHashKey);
                    }
                });
            }, requestCts.Token).ContinueWith(task =>
            {
                // Runs on the caller's context whatever the outcome. It disposes this call's
                // source, then removes any of this call's keys that are still listed, which covers
                // iterations that threw or returned before their own removal.
                _analysisSubmissionCtsList.Remove(requestCts);
                requestCts.Dispose();
                requestCts = null;

                lock (_locker)
                {
                    foreach (AnalysisRequestPair pair in requestPairs)
                    {
                        string pairHashKey = pair.RequestPair.GetHashKey();

                        if (_analysisSubmissionPairList.Contains(pairHashKey))
                        {
                            _analysisSubmissionPairList.Remove(pairHashKey);
                        }
                    }
                }

                // Faults raise SubmitAnalysisErrored. Cancellation and completion are only logged,
                // because each image has already been reported on its own.
                if (task.IsFaulted)
                {
                    Logger.LogError("Error submitting AI Analysis.");
                    Logger.LogError(task.Exception);
                    SubmitAnalysisErrored?.Invoke(this, task.Exception);
                }
                else if (task.IsCanceled)
                {
                    LogInfo("Submit analysis task was cancelled.");
                }
                else
                {
                    LogInfo("Submit analysis task completed.");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Fire-and-forget wrapper. The private overload does the work on a thread-pool task
        /// without cancellation, and failures are logged instead of reaching the caller.
        /// </summary>
        public void SubmitUsageMetric(string imageId, string @event, string eventType, string eventContext, string imageViewer)
        {
            Task.Run(async () =>
            {
                try
                {
                    await SubmitUsageMetric(imageId, @event, eventType, eventContext, imageViewer, CancellationToken.None);
                }
                catch (Exception ex)
                {
                    this.Logger.LogError("Error during Sydatra usage metric submission: " + ex.Message);
                    this.Logger.LogError(ex);
                }
            });
        }

        /// <summary>
        /// Writes under the "Sydatra" category only when debug logging is on. Error logging
        /// elsewhere calls Logger directly and is not gated.
        /// </summary>
        public void LogInfo(string message)
        {
            if (EnableDebugLogging)
            {
                Logger.LogInfo("Sydatra", message);
            }
        }

        /// <summary>
        /// Follows the same steps as the other request methods: refresh the token, check for
        /// cancellation, send with the bearer token, then read and log the body before
        /// EnsureSuccessStatusCode so error responses are logged too. EnsureSuccessStatusCode
        /// throws HttpRequestException for non-success codes, and the body is deserialized only
        /// after it passes.
        /// </summary>
        public async Task<GetUploadTriggerResponse> GetUploadTrigger(CancellationToken cancellationToken)
        {
            LogInfo("Getting upload trigger for Sydatra Read.");

            await RefreshLocationAccessToken(cancellationToken);

            // A token refresh may involve its own round trip, so cancellation is checked again
            // before the main request is sent.
            cancellationToken.ThrowIfCancellationRequested();

            string requestUri = $"{Endpoint}/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/analyze-data/upload-trigger";

            LogInfo("Getting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                // ConfigureAwait(false) lets the rest run on a thread-pool thread; nothing after
                // this point needs the caller's context.
                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    GetUploadTriggerResponse result = _jss.Deserialize<GetUploadTriggerResponse>(responseJson);

                    return result;
                }
            }
        }

        /// <summary>
        /// Posts fileName and returns the deserialized response, which carries a presigned upload
        /// URL for analyze data.
        /// </summary>
        public async Task<GetPresignedUrlResponse> GetS3UploadUrlForAnalyzeData(string fileName, CancellationToken cancellationToken)
        {
            LogInfo("Getting pre-signed url for Sydatra Read.");

            await RefreshLocationAccessToken(cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            string requestUri = $"{Endpoint}/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/analyze-data/get-presigned-url";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                var request = new GetPresignedUrlRequest
                {
                    fileName = fileName
                };

                string requestJson = _jss.Serialize(request);

                LogInfo("Request JSON: " + requestJson);

                requestMessage.Content = new StringContent(requestJson, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    GetPresignedUrlResponse result = _jss.Deserialize<GetPresignedUrlResponse>(responseJson);

                    return result;
                }
            }
        }

        /// <summary>
        /// No bearer token is needed here, because a presigned URL carries its own authorization.
        /// The stream is rewound first so its whole content is sent however it was read before; a
        /// stream that cannot seek makes Seek throw. Failures are logged with the URL and rethrown.
        /// </summary>
        public async Task UploadDataStreamToAwsS3(string url, Stream dataStream)
        {
            try
            {
                dataStream.Seek(0, SeekOrigin.Begin);

                using (var httpStreamContent = new StreamContent(dataStream))
                {
                    var response = await _httpClient.PutAsync(new Uri(url), httpStreamContent);

                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Error uploading memory stream to S3 object: {url}");
                Logger.LogError(ex);

                throw;
            }
        }

        /// <summary>
        /// Sends the hash keys of all requested pairs as originalImageIds, and the response's
        /// externalOriginalImageId values are matched against them in RequestAnalysis.
        /// </summary>
        private async Task<GetAIAnalysisResponse> GetImageAnalysis(AnalysisRequestPair[] requestPairs, CancellationToken cancellationToken)
        {
            string[] imageIds = new string[requestPairs.Length];

            for (int i = 0; i < requestPairs.Length; i++)
            {
                imageIds[i] = requestPairs[i].RequestPair.GetHashKey();
            }

            LogInfo($"Getting ai analysis on {imageIds.Length} images.");

            await RefreshLocationAccessToken(cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // The patient guid is part of the path, so results come from whichever patient is set
            // when this line runs.
            string requestUri = $"{Endpoint}/ai/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/{Patient.PatGuid}/get-ai-analysis";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                var request = new GetAIAnalysisRequest
                {
                    originalImageIds = new string[imageIds.Length]
                };

                for (int i = 0; i < imageIds.Length; i++)
                {
                    request.originalImageIds[i] = imageIds[i];
                }

                string requestJson = _jss.Serialize(request);

                LogInfo("Request JSON: " + requestJson);

                requestMessage.Content = new StringContent(requestJson, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    GetAIAnalysisResponse result = _jss.Deserialize<GetAIAnalysisResponse>(responseJson);

                    return result;
                }
            }
        }

        /// <summary>
        /// Makes two requests. The first registers the image id for the current patient and returns
        /// a presigned URL; the second PUTs the PNG bytes to that URL. Both use the same token, so
        /// one timeout covers the whole sequence.
        /// </summary>
        private async Task UploadImageForAnalysis(string imageId, System.Drawing.Bitmap image, CancellationToken cancellationToken)
        {
            LogInfo("Uploading image for analysis.");
            
            await RefreshLocationAccessToken(cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            GetUploadUrlResponse signedUrlResponse;

            string requestUri = $"{Endpoint}/image/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/get-upload-url";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                var request = new GetUploadUrlRequest
                {
                    externalPatientId = Patient.PatGuid,
                    originalImageMetaData = new ImageMetaData
                    {
                        externalId = imageId,
                        contentType = "image/png",
                        extension = ".png"
                    }
                };

                string requestJson = _jss.Serialize(request);

                LogInfo("Request JSON: " + requestJson);

                requestMessage.Content = new StringContent(requestJson, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    signedUrlResponse = _jss.Deserialize<GetUploadUrlResponse>(responseJson);
                }
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // An image already in 8-bit indexed gray format is saved as it is. Otherwise a
                // copy made by Create8BppIndexedGrayBitmap is saved and then disposed. Either way,
                // PNG bytes are sent to match the content type declared in the first request.
                if (BitmapUtility.IsImage8BppIndexedGray(image))
                {
                    LogInfo("Saving original image as Png.");

                    image.Save(memoryStream, ImageFormat.Png);
                }
                else
                {
                    LogInfo("Converting image to grayscale and saving as Png.");

                    using (Bitmap converted = BitmapUtility.Create8BppIndexedGrayBitmap(image))
                    {
                        converted.Save(memoryStream, ImageFormat.Png);
                    }
                }

                // Save leaves the position at the end of the stream, and StreamContent sends from
                // the position it finds when created, so without this rewind the upload body would
                // be empty.
                memoryStream.Position = 0;

                LogInfo("Putting to URI: " + signedUrlResponse.presignedUrlForOriginalImage);
                
                using (var content = new StreamContent(memoryStream))
                {
                    // The presigned URL needs no Authorization header. The token still ends the
                    // PUT when the upload timeout expires.
                    using (HttpResponseMessage responseMessage = await _httpClient.PutAsync(signedUrlResponse.presignedUrlForOriginalImage, content, cancellationToken))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        LogInfo($"Response status code: {responseMessage.StatusCode}");

                        responseMessage.EnsureSuccessStatusCode();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the service to analyze the image uploaded under imageId. The response carries the
        /// result, state, detected image type and error fields, which SubmitForAnalysis copies into
        /// an AIAnalysisOnImage.
        /// </summary>
        private async Task<AnalyzeImageResponse> RequestImageAnalysis(string examId, string imageId, string radiographType, DateTime acquisitionDate, bool forceAnalysis, CancellationToken cancellationToken)
        {
            LogInfo("Requesting image analysis.");

            await RefreshLocationAccessToken(cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            string requestUri = $"{Endpoint}/ai/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/analyze-image";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                // The name is first and last name joined by spaces, with the middle initial
                // between them when it is not null or empty ("First M Last" or "First Last"). The
                // birth date is sent as yyyy-MM-dd. Gender Unknown is sent as null, Male as "M",
                // and any other value as "F".
                var request = new AnalyzeImageRequest
                {
                    originalImageMetaData = new AnalyzeImageMetaData
                    {
                        externalId = imageId,
                        contentType = "image/png",
                        extension = ".png",
                        radiographType = radiographType,
                        acquiredTimestamp = acquisitionDate.ToEpochMilliseconds(),
                        examId = examId,
                        patientMetaData = new PatientMetaData()
                        {
                            name = (string.IsNullOrEmpty(Patient.MiddleInitial)) ? Patient.FirstName + " " + Patient.LastName : Patient.FirstName + " " + Patient.MiddleInitial + " " + Patient.LastName,
                            dateOfBirth = Patient.DateOfBirth.ToString("yyyy-MM-dd"),
                            gender = (Patient.Gender == Patient.Genders.Unknown) ? null : (Patient.Gender == Patient.Genders.Male) ? "M" : "F"
                        }
                    },
                    externalPatientId = Patient.PatGuid,
                    forceAnalyze = forceAnalysis
                };

                // Serialized with the same JavaScriptSerializer as every request, so the JSON
                // property names are the C# member names.
                string requestJson = _jss.Serialize(request);

                LogInfo("Request JSON: " + requestJson);

                requestMessage.Content = new StringContent(requestJson, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    AnalyzeImageResponse result = _jss.Deserialize<AnalyzeImageResponse>(responseJson);

                    return result;
                }
            }
        }

        /// <summary>
        /// Posts one usage event for an image of the current patient. The response body is only
        /// logged.
        /// </summary>
        private async Task SubmitUsageMetric(string imageId, string @event, string eventType, string eventContext, string imageViewer, CancellationToken cancellationToken)
        {
            LogInfo("Submitting usage metric.");

            await RefreshLocationAccessToken(cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            string requestUri = $"{Endpoint}/usage-metrics/{PartnerIdentifier}/{SydatraOrganizationId}/{SydatraLocationId}/usage";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LocationAccessToken);

                LogInfo($"Request headers: {requestMessage.Headers}");

                var request = new UsageMetric
                {
                    externalPatientId = Patient.PatGuid,
                    externalImageId = imageId,
                    @event = @event,
                    eventType = eventType,
                    eventContext = eventContext,
                    imageViewer = imageViewer
                };

                string requestJson = _jss.Serialize(request);

                LogInfo("Request JSON: " + requestJson);

                requestMessage.Content = new StringContent(requestJson, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();
                }
            }
        }

        private async Task RefreshLocationAccessToken(CancellationToken cancellationToken)
        {
            LogInfo("Checking location access token.");

            // An empty or missing token always triggers a request for a new one.
            if (!String.IsNullOrEmpty(LocationAccessToken))
            {
                LogInfo("Location access token exists. Checking for expiration.");

                LogInfo($"Expiration time: {LocationAccessTokenExpiration} Expiration window: {_tokenExpirationWindow}");

                // The token is reused while more than five minutes remain. For example, a token
                // expiring in 10 minutes is kept, while one expiring in 4 minutes, or already
                // expired, is replaced. Both sides of the comparison use local time.
                if ((LocationAccessTokenExpiration - DateTime.Now) > _tokenExpirationWindow)
                {
                    LogInfo("Location access token has not expired.");

                    return;
                }

                LogInfo("Location access token has expired or is within th expiration window and needs refreshed.");
            }
            else
            {
                LogInfo("Location access token does not exist and needs refreshed.");
            }

            GetLocationAccessTokenResponse response;

            // The token URI uses only the partner and location ids, not the organization id.
            string requestUri = $"{Endpoint}/{PartnerIdentifier}/auth/{SydatraLocationId}/get-location-access-token";

            LogInfo("Posting to URI: " + requestUri);

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
            {
                // The stored location secret is used directly as the Basic credential, and the log
                // line below masks it.
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", SydatraLocationSecret);
                requestMessage.Headers.Add("Scope", "HSIntegrationLocation");

                LogInfo("Request headers: Authorization: Basic ******** Scope: " + string.Join(",", requestMessage.Headers.GetValues("Scope")));

                // The service is called with an empty JSON body; the headers alone identify the
                // location.
                requestMessage.Content = new StringContent(String.Empty, Encoding.UTF8, "application/json");

                using (HttpResponseMessage responseMessage = await _httpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    LogInfo($"Response status code: {responseMessage.StatusCode}");

                    string responseJson = await responseMessage.Content.ReadAsStringAsync();

                    LogInfo("Response JSON: " + responseJson);

                    responseMessage.EnsureSuccessStatusCode();

                    response = _jss.Deserialize<GetLocationAccessTokenResponse>(responseJson);
                }
            }

            // Token and expiry are assigned only after a successful response, so a failed refresh
            // leaves the previous values in place.
            LocationAccessToken = response.locationAccessToken;
            // expiresInSecs arrives as a string: "3600" sets expiry one hour from now. Int32.Parse
            // throws FormatException on non-numeric text, which fails the request that triggered
            // the refresh.
            LocationAccessTokenExpiration = DateTime.Now + TimeSpan.FromSeconds(Int32.Parse(response.expiresInSecs));
        }
    }
}
