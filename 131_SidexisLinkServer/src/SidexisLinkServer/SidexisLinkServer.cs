/*
 * Runs a local named-pipe server that answers JSON commands by calling Sidexis service APIs. Run
 * loads configuration, then builds the license controller, the inactivity timer, the file manager
 * and the schema validator, and finally starts a thread that waits for a pipe client. Each
 * accepted connection starts a fresh waiting thread, reads one string naming a JSON command file,
 * and passes it to HandleCommand. HandleCommand parses, validates and authorizes the request, then
 * dispatches on CmdClass to a handler that returns a JSON result string, which is written back on
 * the pipe. Connections retrigger the timer; when it fires, Stop ends the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SidexisClient.Api;
using SidexisLink;
using SidexisLinkServer.API;
using SidexisLinkServer.API_Mapping;
using SidexisLinkServer.API_Types;
using SidexisLinkServer.Configuration;
using SidexisLinkServer.Files;
using SidexisLinkServer.License;

namespace SidexisLinkServer
{
    public class SidexisLinkServer
    {
        /// <summary>
        /// Guards the single shared license controller. IsValidAuthToken sets two of its properties
        /// and then checks them, and several client threads can run that sequence at once; without
        /// the lock one client's name could be checked with another client's code.
        /// </summary>
        private readonly object _lock = new object();
        private static readonly Logger Logger = new Logger("SidexisLink", 1048576);
        /// <summary>
        /// Every waiting server instance created in ServerThread uses this name, so clients must
        /// connect to exactly this pipe name.
        /// </summary>
        private const string PipeName = "SidexisLinkPipe";
        private ConfigurationManager _configuration;
        private RegNoLicenseController _authorizationController;
        private SchemaValidator _validator;
        /// <summary>
        /// Shared by all client threads: each connection retriggers it, and HandleCommand shortens
        /// its span to two seconds when the configuration is invalid.
        /// </summary>
        private TerminationTimer _terminationTimer;
        /// <summary>
        /// Holds only the most recently launched waiting thread; threads already serving a client
        /// are no longer referenced here, so Stop aborts only the one still waiting.
        /// </summary>
        private Thread _waitingServerThread;

        /// <summary>
        /// The order matters: configuration must load first because the license controller and the
        /// timer read values from it, and LaunchServerPipe comes last so that no client is served
        /// before Filemanager and the validator are initialized. Run returns as soon as the first
        /// waiting thread has started.
        /// </summary>
        public void Run()
        {
            Logger.Info("**************************************************");
            Logger.Info($"SidexisLink 'v{Assembly.GetExecutingAssembly().GetName().Version}' (Procid={Process.GetCurrentProcess().Id}) has been started on machine '{Environment.MachineName}'.");

            _configuration = new ConfigurationManager(Logger);
            _configuration.LoadConfiguration();

            _authorizationController = new RegNoLicenseController
            {
                RsaOProviderPath = _configuration.RsaProviderPath
            };

            // IdleTimeoutInMinutes fills the minutes field of TimeSpan(hours, minutes, seconds);
            // for example, a value of 30 gives a 30-minute inactivity limit.
            _terminationTimer = new TerminationTimer
            {
                MaximumInactivityTimeSpan = new TimeSpan(0, _configuration.IdleTimeoutInMinutes, 0)
            };

            // The handler is subscribed here, before LaunchServerPipe starts the timer, so a
            // timeout always reaches Stop.
            _terminationTimer.OnTerminate += OnTerminationEvent;

            Filemanager.Init("SidexisLink");

            _validator = new SchemaValidator();
            _validator.Init();

            LaunchServerPipe();
        }

        /// <summary>
        /// Stop the service.
        /// </summary>
        private void Stop()
        {
            // Aborts the thread blocked in WaitForConnection. Environment.Exit then ends the
            // process, including any client threads that are still handling a request.
            _waitingServerThread?.Abort();
            _terminationTimer.OnTerminate -= OnTerminationEvent;

            Logger.Info($"SidexisLink (Procid={Process.GetCurrentProcess().Id}) will shutdown now.");
            Logger.Info("**************************************************");
            Environment.Exit(0);
        }

        /// <summary>
        /// Called when the termination timer reach his limit.
        /// </summary>
        private void OnTerminationEvent()
        {
            Logger.Info("SidexisLink inactivity limit has been reached");
            Stop();
        }

        /// <summary>
        /// Starts server pipe.
        /// </summary>
        private void LaunchServerPipe()
        {
            // Called once at startup and again for every accepted connection, because ServerThread
            // calls LaunchServerPipe each time.
            _terminationTimer.Start();

            // Threads created this way are foreground threads, so a thread still waiting here
            // keeps the process alive until Stop calls Environment.Exit.
            _waitingServerThread = new Thread(ServerThread);
            _waitingServerThread.Start();
        }

        /// <summary>
        /// This thread will wait for connections and create an active connection for each client.
        /// </summary>
        private void ServerThread()
        {
            // MaxAllowedServerInstances lets several server streams share the same pipe name. This
            // is required because a new waiting instance is created while the current one is still
            // serving its client.
            NamedPipeServerStream pipeServer = new NamedPipeServerStream(PipeName,
                PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);

            // The thread will be sleeping until the client send something.
            pipeServer.WaitForConnection();
            Logger.Debug("Proxy connected.");

            try
            {
                // Each connection counts as activity and resets the inactivity countdown before
                // any work is done.
                _terminationTimer.Retrigger();
                // There is client active, restart a new server thread to permit multiple client.
                LaunchServerPipe();

                var pipeStreamWrapper = new StreamString(pipeServer);

                // The protocol is one request and one reply per connection: the client sends the
                // path of a JSON command file and receives the JSON result string.
                string jsonFilename = pipeStreamWrapper.ReadString();
                string returnValue = HandleCommand(jsonFilename);

                pipeStreamWrapper.WriteString(returnValue);
            }
            catch (IOException e)
            {
                // Only IOException from the pipe exchange or the setup above is handled here; the
                // connection is then closed below like a normal one.
                Logger.Error($"SidexisLink could not start:{e.Message}");
            }

            // The pipe is closed after the reply is written or after an IOException, so each
            // server instance serves exactly one client.
            pipeServer.Close();
            pipeServer.Dispose();
            Logger.Debug("Proxy disconnected.");
        }

        /// <summary>
        /// Command manager.
        /// </summary>
        /// <param name="jsonFilename">File containing the command requested by the client.</param>
        /// <returns></returns>
        private string HandleCommand(string jsonFilename)
        {
            // Shared by the parse-failure branch and by the validator's out parameter; both put
            // their text into a 400 reply.
            string invalidContentText;
            // A missing file returns 400 without attempting to read or parse anything.
            if (!File.Exists(jsonFilename))
            {
                string invalidFileText = "JSON command file missing.";
                Logger.Error(invalidFileText);
                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, invalidFileText);
            }

            dynamic request;
            string commandClass;
            try
            {
                // Without a target type, DeserializeObject returns a dynamic JSON token tree. Any
                // failure while reading the file, parsing it or reading CmdClass ends in the catch
                // below and produces a 400 reply.
                request = JsonConvert.DeserializeObject(File.ReadAllText(jsonFilename));
                commandClass = request.CmdClass;
                Logger.Info($"RX: {commandClass}   JSON: \n{ApiHelpers.AnonymizerRequest(request)}");
            }
            catch (Exception e)
            {
                // Something's wrong in JSON file structure.
                invalidContentText = $"JSON command file has invalid content: {e.Message}.";
                Logger.Error(invalidContentText);
                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, invalidContentText);
            }

            // Schema validation runs before the configuration check, so a malformed request gets
            // 400 even when the configuration is invalid.
            if (!_validator.IsValidCommand(request, out invalidContentText))
            {
                Logger.Error(invalidContentText);
                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, invalidContentText);
            }

            // With invalid configuration no command runs. The timer is cut to two seconds and
            // retriggered, so the process exits shortly after returning 412 with the last
            // configuration error.
            if (!_configuration.IsValid)
            {
                _terminationTimer.MaximumInactivityTimeSpan = new TimeSpan(0, 0, 2);
                _terminationTimer.Retrigger();
                return ApiHelpers.CreateStatusResult(HttpStatusCode.PreconditionFailed, _configuration.LastError);
            }

            // The token's underlying value is passed as a string; a token that fails the check
            // returns 401 and no handler runs.
            if (!IsValidAuthToken(request.AuthToken.Value))
            {
                Logger.Error("Authorization token is invalid");
                return ApiHelpers.CreateStatusResult(HttpStatusCode.Unauthorized, "Authorization token is invalid");
            }


            // Dispatch is an exact, case-sensitive match on CmdClass; any other value returns 400
            // naming the unknown command.
            switch (commandClass)
            {
                case "GetVersion":
                    return OnGetVersion();
                case "GetPatientList":
                    return OnGetPatientList(request);
                case "GetMediaInfoList":
                    return OnGetMediaInfoList(request);
                case "Get2DImage":
                    return OnGet2DImage(request);
                case "OpenMedia":
                    return OnOpenMedia(request);
                default:
                    Logger.Error($"Unknown SidexisLink request: {commandClass}");
                    return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, $"Unknown SidexisLink request: {commandClass}");
            }
        }

        #region Requests

        /// <summary>
        /// Check the validity of the authorization token.
        /// </summary>
        /// <param name="authData">Token to check.</param>
        /// <returns>True if authorization token is valid.</returns>
        private bool IsValidAuthToken(string authData)
        {
            // The token must have at least three '|'-separated parts: the first is the client
            // name, the third is the client code, and the second is ignored. For example, "A|B|C"
            // gives name "A" and code "C", while "A|B" returns false without touching the
            // controller.
            string[] aTokens = authData.Split('|');
            if (aTokens.Length < 3)
            {
                return false;
            }

            // Setting both properties and calling CheckClientKey must happen as one unit, because
            // the controller is shared by all client threads.
            lock (_lock)
            {
                _authorizationController.LogonClientName = aTokens[0];
                _authorizationController.LogonClientCode = aTokens[2];
                return _authorizationController.CheckClientKey();
            }
        }

        /// <summary>
        /// "GetVersion" command handler.
        /// </summary>
        /// <returns>Version of service.</returns>
        private string OnGetVersion()
        {
            // The reported version is the fixed string "1.0", not the assembly version logged by
            // Run.
            return ApiHelpers.CreateResultString(new GetVersionResponse()
            {
                Status = ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK"),
                Version = "1.0"
            });
        }

        /// <summary>
        /// "GetPatientList" command handler.
        /// </summary>
        /// <param name="jsonRequest">JSON request sent by the client.</param>
        /// <returns>Status of the command.</returns>
        private string OnGetPatientList(dynamic jsonRequest)
        {
            try
            {
                // A new service client is created per request against the configured Sidexis
                // server URL.
                PatientServiceApiV3 service = new PatientServiceApiV3(_configuration.SidexisServerUrl);

                // All fields are read as strings; a field missing from the request becomes null
                // and is passed on as null.
                string pageSize = jsonRequest.PageSize;
                string pageIndex = jsonRequest.PageIndex;
                string firstName = jsonRequest.FirstName;
                string lastName = jsonRequest.LastName;
                string patientCardId = jsonRequest.CardId;
                string searchMode = jsonRequest.SearchMode;

                // SearchMode is optional. A null value is passed through unchanged, "strict" is
                // kept, and "like" is sent to the service as "lax". Any other value, for example
                // "fuzzy", returns 400 before the service is called.
                if (searchMode != null)
                {
                    if (searchMode == "strict")
                    {
                    }
                    else if (searchMode == "like")
                    {
                        searchMode = "lax";
                    }
                    else
                    {
                        string invalidSearchModeError = $"Invalid search mode: {searchMode}";
                        Logger.Error(invalidSearchModeError);
                        return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, invalidSearchModeError);
                    }
                }

                // Only page size, page index, first name, last name, card Id and search mode are
                // filled in; the other filter positions of PatientList get null. The mapper builds
                // the response, and its status is set to OK afterwards.
                GetPatientListResponse responseObject = SidexisApiV3Mapper.MapPatientListResponse(service.PatientList(pageSize, pageIndex, firstName, lastName, null, null, patientCardId, null, null, searchMode));
                responseObject.Status = ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK");

                return ApiHelpers.CreateResultString(responseObject);
            }
            catch (SidexisClient.Client.ApiException e)
            {
                // Errors reported by the Sidexis client keep their own error code and content in
                // the reply instead of being turned into 400.
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.ErrorCode} : {e.ErrorContent}, Request:{jsonRequest.ToString()}");
                return ApiHelpers.CreateStatusResult(e.ErrorCode, e.ErrorContent.ToString());

            }
            catch (Exception e)
            {
                /*
                 * This exception catch all possible errors and sends a
                 * {"Status":{"Code":400,"Message":"error message"}} answer.
                 */
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.Message}, Request:{jsonRequest.ToString()}");

                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, e.Message);
            }
        }

        /// <summary>
        /// "GetMediaInfoList" command handler.
        /// </summary>
        /// <param name="jsonRequest">"GetMediaInfoList" JSON request.</param>
        /// <returns>Media information list.</returns>
        private string OnGetMediaInfoList(dynamic jsonRequest)
        {
            try
            {
                // The dynamic values are converted to int here; a missing or non-numeric value
                // throws and ends in the generic catch, which returns 400.
                int pageSize = jsonRequest.PageSize;
                int pageIndex = jsonRequest.PageIndex;
                Guid patientId = Guid.Empty;
                // PatientId is optional; when present, it is converted to a Guid, and a value that
                // cannot be converted also ends in the generic catch.
                if (jsonRequest.PatientId != null)
                {
                    patientId = jsonRequest.PatientId;
                }
                string patientCardId = jsonRequest.PatientCardId;
                string anatomicRegions = jsonRequest.AnatomicRegions;

                // Defaults used when the optional fields are absent: no explicit creation date
                // (DateTime.MinValue) and previews included.
                DateTime creationDateTime = DateTime.MinValue;
                bool previewImages = true;
                // "PreviewImages" and "CreationDate" are optionals. Set to a default value if not set.
                if (jsonRequest.IncludePreviews != null)
                {
                    previewImages = jsonRequest.IncludePreviews;
                }

                if (jsonRequest.CreationDate != null)
                {
                    creationDateTime = jsonRequest.CreationDate;
                }

                // At least one patient identifier is required. When both are given, PatientId is
                // used and PatientCardId is ignored.
                if (patientId == Guid.Empty && string.IsNullOrEmpty(patientCardId))
                {
                    Logger.Error("Either PatientCardId or PatientId must be specified.");
                    return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, "Either PatientCardId or PatientId must be specified.");
                }

                if (patientId == Guid.Empty)
                {
                    // Guid.Empty from the lookup means no patient has exactly this card Id; the
                    // reply is then 204 with a message.
                    patientId = GetPatientIdFromCardId(patientCardId);
                    if (patientId == Guid.Empty)
                    {
                        Logger.Error($"No patient is matching the given card Id: {patientCardId}");
                        return ApiHelpers.CreateStatusResult(HttpStatusCode.NoContent, $"No patient is matching the given card Id: {patientCardId}");
                    }
                }

                MediaServiceApiV3 mediaService = new MediaServiceApiV3(_configuration.SidexisServerUrl);
                // The media list is sorted newest first by CreationTimeStamp before the mapper
                // applies the date, region and page settings from the FilterDefinition.
                var mediaList = mediaService.MediaList(patientId).OrderByDescending(mediaItem => mediaItem.CreationTimeStamp).ToList();

                var response = SidexisApiV3Mapper.MapMediaListResponse(
                    mediaList, previewImages, new FilterDefinition()
                    {
                        CreationDateTime = creationDateTime,
                        AnatomicRegions = anatomicRegions,
                        PageIndex = pageIndex,
                        PageSize = pageSize
                    });
                response.Status = ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK");

                // The response is passed by reference so that image numbers from the data services
                // URL can be written into it.
                ApiHelpers.UpdateImageNumber(_configuration.DataServicesUrl, ref response);

                // When previews are requested, the status from LoadPreviewImages replaces the OK
                // set above, so a failed preview fetch still returns the list but with a 500
                // status.
                response.Status = previewImages ? LoadPreviewImages(ref response) : ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK");

                return ApiHelpers.CreateResultString(response);
            }
            catch (SidexisClient.Client.ApiException e)
            {
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.ErrorCode} : {e.ErrorContent}, Request:{jsonRequest.ToString()}");
                return ApiHelpers.CreateStatusResult(e.ErrorCode, e.ErrorContent.ToString());

            }
            catch (Exception e)
            {
                /*
                * This exception catch all possible errors and sends a
                * {"Status":{"Code":400,"Message":"error message"}} answer.
                */
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.Message}, Request:{jsonRequest.ToString()}");

                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, e.Message);
            }
        }

        /// <summary>
        /// Get the patient Id from a give patient card id.
        /// </summary>
        /// <param name="patientCardId">Patient card id.</param>
        /// <returns>Patient Id.</returns>
        private Guid GetPatientIdFromCardId(string patientCardId)
        {
            PatientServiceApiV3 service = new PatientServiceApiV3(_configuration.SidexisServerUrl);
            // PatientList is called with "0" for page size and page index and only the card Id as
            // a filter. Its result is then narrowed to an exact CardId match, and the first such
            // patient wins if several match.
            Patient matchingPatient = SidexisApiV3Mapper.MapPatientListResponse(service.PatientList("0", "0", null, null, null, null, patientCardId, null, null, null)).Patients.FirstOrDefault(patient => patient.CardId == patientCardId);
            if (matchingPatient == null)
            {
                // An all-default Guid equals Guid.Empty, which OnGetMediaInfoList treats as "no
                // matching patient".
                return new Guid();
            }

            // A patient Id that is not in Guid format throws here; the exception reaches the
            // caller's generic catch and produces 400.
            return new Guid(matchingPatient.Id);
        }

        /// <summary>
        /// "Get2DImage" command handler
        /// </summary>
        /// <param name="jsonRequest">"Get2DImage" JSON request.</param>
        /// <returns>URI of the requested image</returns>
        private string OnGet2DImage(dynamic jsonRequest)
        {
            try
            {
                string patientId = jsonRequest.PatientId;
                string mediaId = jsonRequest.MediaId;

                // Both identifiers go into the service URL path and into the name of the saved
                // file, so each must be one plain segment; otherwise 400 is returned before any
                // request is made.
                if (!IsSinglePathSegment(patientId) || !IsSinglePathSegment(mediaId))
                {
                    Logger.Error("Invalid PatientId or MediaId.");
                    return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, "Invalid PatientId or MediaId.");
                }

                // This relative path is resolved by FileApi against the configured server URL and
                // asks for the image in PNG format.
                string dummyUrl = $"v3/patient/{patientId}/media/{mediaId}/?format=PNG";
                
                FileApi service = new FileApi(_configuration.SidexisServerUrl);
                MemoryStream fileStream = (MemoryStream)service.GetImage(dummyUrl, out HttpStatusCode statusCode);
                // A non-OK status from the service is translated by the mapper into the reply
                // code.
                if (statusCode != HttpStatusCode.OK)
                {
                    return ApiHelpers.CreateStatusResult(SidexisApiV3Mapper.MapGetImageResponse(statusCode),
                        "Requested image could not be retrieved.");

                }

                // A successful call with an empty body is reported as 204 rather than saving an
                // empty file.
                if (fileStream.Length == 0)
                {
                    return ApiHelpers.CreateStatusResult(HttpStatusCode.NoContent,
                        "Requested image could not be retrieved.");
                }

                // The returned Uri is the location of the saved temporary file, not the service
                // URL.
                string uri = Filemanager.SaveImageToTempFolder(fileStream, patientId, mediaId);
                return ApiHelpers.CreateResultString(new Get2DImageResponse
                {
                    Status = ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK"),
                    Uri = uri
                });
            }
            catch (SidexisClient.Client.ApiException e)
            {
                /*
                 * This exception catch all errors from the Sidexis service.
                 */
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.ErrorCode} : {e.ErrorContent}, Request:{jsonRequest.ToString()}");
                return ApiHelpers.CreateStatusResult(e.ErrorCode, e.ErrorContent.ToString());

            }
            catch (Exception e)
            {
                /*
                 * This exception catch all possible errors and sends a
                 * {"Status":{"Code":400,"Message":"error message"}} answer.
                 */
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.Message}, Request:{jsonRequest.ToString()}");

                return ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest, e.Message);
            }
        }

        /// <summary>
        /// Checks that an identifier is a single name usable as a file name and URL path segment.
        /// </summary>
        /// <param name="value">Identifier to check.</param>
        /// <returns>True if the identifier is a single segment.</returns>
        private static bool IsSinglePathSegment(string value)
        {
            // Rejects null or empty values, the directory names "." and "..", and any character
            // that is invalid in a file name, which on Windows includes both slash characters. For
            // example, "abc" passes, while ".." and "a/b" fail.
            return !string.IsNullOrEmpty(value)
                   && value != "."
                   && value != ".."
                   && value.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// "OpenMedia" command handler
        /// </summary>
        /// <param name="jsonRequest">"OpenMedia" JSON request.</param>
        /// <returns>Last saved filename.</returns>
        private string OnOpenMedia(dynamic jsonRequest)
        {
            // Every OpenMedia request gets a 501 reply, whatever its content.
            try
            {
                /*
                 * "OpenMedia" is not yet implemented.
                 */
                return ApiHelpers.CreateStatusResult(HttpStatusCode.NotImplemented, "This function is not yet implemented");
            }
            catch (Exception e)
            {
                Logger.Error($"Exception during {jsonRequest.CmdClass} handling: {e.HResult} : {e.Message}, Request:{jsonRequest.ToString()}");
                return ApiHelpers.CreateStatusResult(e.HResult, e.Message);
            }
        }

        /// <summary>
        /// Connect to Sidexis service and fetch preview images.
        /// </summary>
        /// <param name="mediaListResponse">Media list. Note that it will also update this media list and remove entries without correct preview images. Also updates it with the new overall count.</param>
        /// <returns>Status of the fetch operation.</returns>
        private Status LoadPreviewImages(ref GetMediaInfoListResponse mediaListResponse)
        {
            try
            {
                // The status stays OK unless fetching throws; individual previews that fail are
                // only cleared, not treated as errors.
                Status status = ApiHelpers.CreateStatus(HttpStatusCode.OK, "OK");
                
                // Parallelize the fetching of preview images.
                List<Task> imageTasks = new List<Task>();

                // One task is started per media item. Each worker writes only to its own
                // MediaInfo's PreviewUri, so the tasks share no writable state.
                foreach (MediaInfo mediaInfo in mediaListResponse.MediaInfos)
                {
                    imageTasks.Add(Task.Factory.StartNew(() => ImageLoadWorker(mediaInfo)));
                }

                // If any worker throws, WaitAll throws an AggregateException, and the catch below
                // turns it into a 500 status for the whole preview load.
                Task.WaitAll(imageTasks.ToArray());

                int removedEntries = 0;
                // Entries whose PreviewUri was cleared by a worker stay in MediaInfos; they are
                // only counted here.
                foreach (var mediaInfo in mediaListResponse.MediaInfos)
                {
                    if (string.IsNullOrEmpty(mediaInfo.PreviewUri))
                    {
                        removedEntries++;
                    }
                }

                if (removedEntries > 0)
                {
                    // For example, an OverallCount of 20 with 3 cleared previews becomes 17.
                    mediaListResponse.OverallCount -= removedEntries;
                }

                return status;
            }
            catch (Exception e)
            {
                Logger.Error($"Could not fetch preview images. Reason: {e.Message}");
                return ApiHelpers.CreateStatus(HttpStatusCode.InternalServerError, "Could not fetch preview images. Reason: " + e.Message);
            }
        }

        /// <summary>
        /// Save a file to the temporary folder.
        /// </summary>
        /// <param name="mediaInfo">Media information of file.</param>
        /// <param name="fileStream">File to save.</param>
        private static void SaveImageWorker(MediaInfo mediaInfo, MemoryStream fileStream)
        {
            // At this point PreviewUri still holds the server preview URL, which is passed to
            // Filemanager along with the image data; the returned value is the local file path.
            string uri = Filemanager.SavePreviewImageToTempFolder(fileStream, mediaInfo.PreviewUri);

            // The stream is released before the file is inspected, so the checks below work only
            // on the saved file.
            fileStream.Close(); // Free file.
            fileStream.Dispose();

            FileInfo fileInfo = new FileInfo(uri);

            /*
             * We need to find "ResourceNotFound" File, that must be same size and same first pixel color.
             * See "Sidexis 4 Sidekick-Schnittstelle" for more informations.
             */
            if (fileInfo.Length == 4086)
            {
                Bitmap bitmapFromStream = new Bitmap(uri);
                Color firstPixel = bitmapFromStream.GetPixel(0, 0);
                Color pixelMidWidthMidHeight = bitmapFromStream.GetPixel(bitmapFromStream.Height / 2, bitmapFromStream.Width / 2);
                // The bitmap is disposed before the pixel test result is used, because a Bitmap
                // loaded from a file keeps that file locked and the Delete below would otherwise
                // fail.
                bitmapFromStream.Dispose();
                // Both pixels must match: white at (0, 0) and the color ARGB(255, 255, 13, 0) at
                // the sampled middle point. A same-sized file without both colors is kept as a
                // real preview.
                if (firstPixel.Equals(Color.FromArgb(255, 255, 255, 255)) && pixelMidWidthMidHeight.Equals(Color.FromArgb(255, 255, 13, 0)))
                {
                    /*
                     * If we found the file, we erase preview and delete the file. Repeat for others files.
                     */
                    mediaInfo.PreviewUri = "";
                    // The placeholder file is removed, and the empty PreviewUri makes
                    // LoadPreviewImages subtract this entry from OverallCount.
                    fileInfo.Delete();
                    return;
                }
            }

            // On success, PreviewUri is switched from the server URL to the local saved path that
            // the client receives.
            mediaInfo.PreviewUri = uri;
        }

        /// <summary>
        /// Fetches one preview using the server-relative URL currently stored in PreviewUri. An OK
        /// response is saved and checked by SaveImageWorker; any other status clears PreviewUri so
        /// the entry is counted as removed. Exceptions are rethrown with the media Id and name,
        /// which makes the whole preview load fail.
        /// </summary>
        private void ImageLoadWorker(MediaInfo mediaInfo)
        {
            try
            {
                string url = mediaInfo.PreviewUri;
                FileApi service = new FileApi(_configuration.SidexisServerUrl);
                MemoryStream fileStream = (MemoryStream)service.GetImage(url, out HttpStatusCode statusCode);
                if (statusCode == HttpStatusCode.OK)
                {
                    SaveImageWorker(mediaInfo, fileStream);
                }
                else
                {
                    // Remove preview and continue.
                    mediaInfo.PreviewUri = string.Empty;
                }
            }
            catch (Exception e)
            {
                throw new Exception($"Could not fetch preview image ID={mediaInfo.Id}, name={mediaInfo.Name} from Sidexis server, reason: {e.Message}");
            }
        }

        #endregion
    }
}
