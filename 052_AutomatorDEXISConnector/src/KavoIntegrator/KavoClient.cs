/*
 * Talks to the Premium Integrator service by posting JSON command messages to a single HTTP
 * endpoint and deserializing the replies into the response classes declared below. The constructor
 * fixes the endpoint from ConnectorSettings, first syncing the stored port with the StartUri in
 * the integrator's own ini file. Connect then creates the HttpClient and records whether any
 * listed service is DEXIS 9, and every request method goes through PostMessage on that client.
 * FixId shapes patient ids using that DEXIS 9 flag, so Connect must succeed before any request.
 * Static helpers restart the integrator GUI and map modality codes to AssetCategory values.
 */
using Automator.Connector;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Automator.Utility;
using System.Globalization;

namespace Automator.DEXISConnector.KavoIntegrator
{
    public class KavoClient
    {
        #region [Properties]

        /// <summary>
        /// Set once in the constructor from the server and port settings as they stand then; later
        /// changes to ConnectorSettings do not reach an existing client.
        /// </summary>
        private string Endpoint
        {
            get;
        }

        public bool Connected
        {
            get; set;
        }

        /// <summary>
        /// False until Connect sees a service whose displayName contains "DEXIS 9"; only FixId
        /// reads it, to decide whether ids are cut to 12 characters.
        /// </summary>
        private bool IsDexis9 { get; set; }

        #endregion [Properties]

        #region [Fields]

        private readonly JavaScriptSerializer _jss = new JavaScriptSerializer();
        /// <summary>
        /// Null until Connect creates it and again after Disconnect disposes it; PostMessage uses
        /// it without a check, so every request needs a live connection.
        /// </summary>
        private HttpClient _httpClient;

        #endregion [Fields]

        #region [Constructor]

        public KavoClient()
        {
            // attempt to set the kavo port from the kavo.ini file
            try
            {
                Connector.Logger.LogInfo("Attempting to retrieve the service port from the Kavo ini.");

                // 256-character buffer whose capacity is passed as the size limit, so a longer
                // StartUri comes back cut short.
                StringBuilder sb = new StringBuilder(256);

                string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                if (string.IsNullOrEmpty(commonAppDataPath))
                {
                    throw new Exception("Could not retrieve the CommonAppDataPath.");
                }

                string iniFile = Path.Combine(commonAppDataPath, "DEXIS Imaging", "DEXIS Premium Integrator", "integratorapi.ini");
                // Asks for StartUri in the ServiceConfiguration section with "DefaultTestValue" as
                // the fallback; the fallback is what comes back when the key or file is missing,
                // which the check below turns into an exception.
                Kernel32.GetPrivateProfileString("ServiceConfiguration", "StartUri", "DefaultTestValue", sb, (uint)sb.Capacity, iniFile);

                string value = sb.ToString();
                Connector.Logger.LogInfo("Retrieved start uri: " + value);

                // if no value was provided, the value will be defaulted.
                if(value == "DefaultTestValue")
                {
                    throw new Exception("Default value retrieved from: " + iniFile);
                }

                Uri uri = new Uri(sb.ToString());

                if(uri.Port.ToString(CultureInfo.InvariantCulture) != ConnectorSettings.KavoPort)
                {
                    Connector.Logger.LogWarning("Kavo port does not match setting port. Updating port.");
                    ConnectorSettings.KavoPort = uri.Port.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch(Exception ex)
            {
                // Every failure in the lookup is only logged, so the client still builds its
                // endpoint from whatever port is already stored.
                Connector.Logger.LogError("Error retrieving Kavo port: " + ex.Message);
            }

            Endpoint = "http://" + ConnectorSettings.KavoServer + ":" + ConnectorSettings.KavoPort + "/api/messages";
            Connector.Logger.LogInfo("Initialized Kavo Client with endpoint: " + Endpoint);
        }

        /// <summary>
        /// Kills every running dexis-integrator-gui process, waiting for each to exit, then starts
        /// a fresh copy; it blocks the calling thread throughout, for up to 15 seconds per process
        /// plus the final one-second pause.
        /// </summary>
        public static void RestartPremiumIntegrator()
        {
            int killTimeout = 15; // seconds to wait to successfully kill the process
            int killPause = 250; // milliseconds to pause between kill attempts

            // there are multiple processes running, so we'll kill all of them.
            var processes = Process.GetProcessesByName("dexis-integrator-gui");
            foreach(var process in processes)
            {
                // kill the process.
                process.Kill();

                // wait some time for the process to exit
                DateTime now = DateTime.Now;
                // Polls every 250 ms, refreshing the process state each time, until it exits or 15
                // seconds have passed since the kill; a process still alive after that is left and
                // the loop moves on.
                while (!process.HasExited && System.DateTime.Now - now <= TimeSpan.FromSeconds(killTimeout))
                {
                    // pause between checks
                    System.Threading.Thread.Sleep(killPause);

                    // refresh the state of the process.
                    process.Refresh();
                }
            }

            // start the dexis premium integrator. 
            // if this was the first time we've ran the connector, then kavo is the new name of premium integrator.
            // if this was an update of the connector, then the name will still be dexis premium integrator.
            // so, check for both.
            string programsFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            string kavoInstallLocation = Path.Combine(programsFolder, @"KaVo\Premium Integrator\dexis-integrator-gui.exe");
            string dexisInstallLocation = Path.Combine(programsFolder, @"DEXIS Imaging\DEXIS Premium Integrator\dexis-integrator-gui.exe");

            // The KaVo-branded path is tried first, so if both installations exist the KaVo copy
            // is started.
            if(File.Exists(kavoInstallLocation))
            {
                Process.Start(kavoInstallLocation);
            }
            else if(File.Exists(dexisInstallLocation))
            {
                Process.Start(dexisInstallLocation);
            }
            else
            {
                throw new Exception("Couldn't find Premium Integrator installation at " + kavoInstallLocation + " or " + dexisInstallLocation);
            }

            // The method waits only this fixed second after launch, not for the service itself to
            // answer.
            System.Threading.Thread.Sleep(1000);
        }

        #endregion [Constructor]

        #region [Public Methods]

        /// <summary>
        /// Connected is set only after the service list arrives and is non-empty, so any failure
        /// (HTTP error, timeout, cancellation, empty list) leaves it false and a later call builds
        /// a new HttpClient and tries again.
        /// </summary>
        public async Task Connect(CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Connecting to Kavo Integrator service.");

            // if already connected, do nothing.
            if(Connected)
            {
                Connector.Logger.LogInfo("Already connected.");
                return;
            }

            // create the http client
            _httpClient = new HttpClient();
            // This timeout covers every request on the client, including those that pass
            // CancellationToken.None.
            _httpClient.Timeout = TimeSpan.FromSeconds(15);

            // create a getservicelist message
            var message = new Message()
            {
                v = 1,
                message = "getservicelist"
            };

            // ensureSuccessStatusCode is true here, so a non-success HTTP status throws
            // HttpRequestException before any JSON is read.
            string json = await this.PostMessage(message, true, cancellationToken).ConfigureAwait(false);
            GetServiceListResponse response = _jss.Deserialize<GetServiceListResponse>(json);

            if(response.services == null || response.services.Length == 0)
            {
                throw new Exception("No services returned.");
            }

            IsDexis9 = response.services.Any(s => s.displayName.Contains("DEXIS 9"));

            Connector.Logger.LogInfo(response.services.Length == 1 ? "Found single service." : "Found multiple services.");

            Connected = true;
        }

        /// <summary>
        /// Does nothing when not connected; otherwise a later request needs Connect again.
        /// </summary>
        public void Disconnect()
        {
            if(!Connected)
            {
                return;
            }

            _httpClient.Dispose();
            _httpClient = null;
            Connected = false;
        }

        public async Task<GetPatientInfoResponse> GetPatientInfo(string patientId, CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Getting patient info.");
            var message = new GetPatientInfoMessage()
            {
                v = 1,
                message = "getpatientinfo",
                patientId = FixId(patientId)
            };

            // Unlike the other requests, a non-success status does not throw here: the body is
            // deserialized regardless, so callers read statusCode and errorMessage from the
            // response.
            var json = await this.PostMessage(message, false, cancellationToken);
            return _jss.Deserialize<GetPatientInfoResponse>(json);
        }

        public async Task<GetPatientMediaResponse> GetPatientMedia(string patientId, int mediaCount, CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Getting patient media.");
            // Requests page 0 with pageSize set to mediaCount, so one call asks for the first
            // mediaCount items; e.g. mediaCount 50 sends "page":0,"pageSize":50.
            var message = new GetPatientMediaMessage()
            {
                v = 1,
                message = "getpatientmedia",
                page = 0,
                pageSize = mediaCount,
                patientId = FixId(patientId)
            };

            var json = await this.PostMessage(message, true, cancellationToken);
            return _jss.Deserialize<GetPatientMediaResponse>(json);
        }

        public async Task<GetMediaLocationByIdResponse> GetMediaLocationById(string mediaId, bool enableFilters, CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Getting media location by id.");
            var message = new GetMediaLocationByIdMessage()
            {
                v = 1,
                message = "getmedialocationbyid",
                mediaId = mediaId,
                filters = enableFilters
            };

            var json = await this.PostMessage(message, true, cancellationToken);
            return _jss.Deserialize<GetMediaLocationByIdResponse>(json);
        }

        /// <summary>
        /// Sends the Ext message, which adds width and height to the base request; the serializer
        /// works from the runtime type, so those two fields appear in the JSON even though
        /// PostMessage takes a Message.
        /// </summary>
        public async Task<GetMediaLocationByIdResponse> GetMediaLocationById(string mediaId, bool enableFilters, int width, int height, CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Getting media location by id.");
            var message = new GetMediaLocationByIdMessageExt
            {
                v = 1,
                message = "getmedialocationbyid",
                mediaId = mediaId,
                filters = enableFilters,
                width = width,
                height = height
            };

            var json = await this.PostMessage(message, true, cancellationToken);
            return _jss.Deserialize<GetMediaLocationByIdResponse>(json);
        }

        /// <summary>
        /// The Guid goes through FixId and the date of birth is written as yyyyMMdd, e.g. 7 March
        /// 1985 becomes "19850307". It passes CancellationToken.None, so only the client's
        /// 15-second timeout can end a stalled call.
        /// </summary>
        public async Task<Response> Open2dImaging(Patient patient, string verb, string modality)
        {
            Connector.Logger.LogInfo("Opening DEXIS.");
            var message = new Open2dImagingMessage()
            {
                v = 1,
                message = "open2dimaging",
                verb = verb,
                modality = modality,
                patientId = this.FixId(patient.Guid),
                firstName = patient.FirstName,
                lastName = patient.LastName,
                middleName = patient.MiddleInitial,
                dob = patient.DateOfBirth.ToString("yyyyMMdd")
            };

            var json = await this.PostMessage(message, true, CancellationToken.None).ConfigureAwait(false);
            return _jss.Deserialize<Response>(json);
        }

        /// <summary>
        /// Sends only the image id and, like Open2dImaging, can be ended only by the client
        /// timeout.
        /// </summary>
        public async Task<Response> Open2dPresentation(string imageId)
        {
            Connector.Logger.LogInfo("Opening DEXview");
            var message = new Open2dPresentationMessage()
            {
                v = 1,
                message = "open2dpresentation",
                imageId = imageId
            };

            var json = await this.PostMessage(message, true, CancellationToken.None).ConfigureAwait(false);
            return _jss.Deserialize<Response>(json);
        }

        /// <summary>
        /// Serializes the message, posts it to Endpoint, optionally enforces a success status, and
        /// returns the raw response body; the request content and the response are both disposed
        /// before returning. The full JSON of each request and response goes to the log.
        /// </summary>
        private async Task<string> PostMessage(Message message, bool ensureSuccessStatusCode, CancellationToken cancellationToken)
        {
            var json = _jss.Serialize(message);
            Connector.Logger.LogInfo("Posting message. Json: " + json);

            using (var content = new StringContent(json))
            {
                // StringContent defaults to a text/plain content type, so it is replaced with
                // application/json.
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                // Cancellation through the token or the client timeout surfaces as a
                // TaskCanceledException from this await.
                using (var response = await _httpClient.PostAsync(Endpoint, content, cancellationToken).ConfigureAwait(false))
                {
                    if (ensureSuccessStatusCode)
                    {
                        response.EnsureSuccessStatusCode();
                    }

                    var responseJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    Connector.Logger.LogInfo("Response json: " + responseJson);

                    return responseJson;
                }
            }
        }

        // dexis requires that the patient id fit into a windows 64-bit handle
        // which can only accommodate 9 bytes...
        // however, a patient id could be a negative 32-bit number (since it represents a handle to an abs patient)
        // if a patient id is negative, we cast it to a uint.
        private string FixId(string patientId)
        {
            // Ids that parse as a negative long are wrapped to their unsigned 32-bit value, e.g.
            // "-5" becomes "4294967291"; non-numeric ids such as GUID strings skip this step.
            if (
                long.TryParse(patientId, out long id) && // parse the patient id to a long.
                id < 0 // check if it's negative
            )
            {
                patientId = ((uint)id).ToString(CultureInfo.InvariantCulture); // if negative, cast it to a uint then string.
            }

            // DEXIS 9 accepts at most 12 characters.
            if (!IsDexis9 || patientId.Length <= 12)
            {
                return patientId;
            }

            // Reached only when IsDexis9 is set and the id is longer than 12 characters, e.g.
            // "0f8fad5b-d9cb-469f-a165-70867728950e" keeps "0f8fad5b-d9c"; with the flag clear
            // every id, even null, is returned unchanged above.
            return patientId.Substring(0, 12);
        }

        #endregion [Public Methods]

        #region [Static Methods]

        /// <summary>
        /// Case-sensitive mapping; "CariVu" shares IntraoralPhotograph with "IOP", so a CariVu
        /// image maps back to "IOP" through CategoryToModality, and any other code, including null,
        /// throws.
        /// </summary>
        public static AssetCategory ModalityToCategory(string modality)
        {
            switch (modality)
            {
                case "IOR":
                    return AssetCategory.IntraoralRadiograph;
                case "EOR":
                    return AssetCategory.ExtraoralRadiograph;
                case "IOP":
                case "CariVu":
                    return AssetCategory.IntraoralPhotograph;
                case "EOP":
                    return AssetCategory.ExtraoralPhotograph;
                default:
                    throw new Exception("Unknown modality: " + modality);
            }
        }

        /// <summary>
        /// Inverse of ModalityToCategory for the four categories handled there; any other
        /// AssetCategory value throws.
        /// </summary>
        public static string CategoryToModality(AssetCategory category)
        {
            switch(category)
            {
                case AssetCategory.IntraoralRadiograph:
                    return "IOR";
                case AssetCategory.ExtraoralRadiograph:
                    return "EOR";
                case AssetCategory.IntraoralPhotograph:
                    return "IOP";
                case AssetCategory.ExtraoralPhotograph:
                    return "EOP";
                default:
                    throw new Exception(string.Format("Invalid category: {0}", category));
            }
        }

        #endregion [Static Methods]
    }

    #region [GetPatientInfoMessage/Response]

    /// <summary>
    /// Property names here and below are the JSON keys as sent and read, so renaming or recasing
    /// one changes what goes over the wire.
    /// </summary>
    public class GetPatientInfoMessage : Message
    {
        public string patientId { get; set; }
    }

    /// <summary>
    /// Inherits v, message, statusCode and errorMessage from Response, which is how GetPatientInfo
    /// can read an error reply into it.
    /// </summary>
    public class GetPatientInfoResponse : Response
    {
        public string patientId { get; set; }
        public int mediaCount { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string dob { get; set; }
        public string ssn { get; set; }
        public string gender { get; set; }
    }

    #endregion [GetPatientInfoMessage/Response]

    #region [GetPatientMediaMessage/Response]

    public class GetPatientMediaMessage : Message
    {
        public int page { get; set; }
        public int pageSize { get; set; }
        public string patientId { get; set; }
    }

    /// <summary>
    /// Does not derive from Response, so the status and error fields of a reply are not kept.
    /// </summary>
    public class GetPatientMediaResponse
    {
        public KavoExam[] exams { get; set; }
    }

    public class KavoExam
    {
        public string examDate { get; set; }
        public KavoImage[] images { get; set; }
    }

    public class KavoImage
    {
        public string id { get; set; }
        public string href { get; set; }
        public string acqDateTime { get; set; }
        public int[] teeth { get; set; }
        public int pixelWidth { get; set; }
        public int pixelHeight { get; set; }
        public string modality { get; set; }
    }

    #endregion [GetPatientMediaMessage/Response]

    #region [GetMediaLocationById Message/Response]

    public class GetMediaLocationByIdMessage : Message
    {
        public string mediaId { get; set; }
        public bool filters { get; set; }
    }

    public class GetMediaLocationByIdMessageExt : GetMediaLocationByIdMessage
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class GetMediaLocationByIdResponse : Response
    {
        public string href { get; set; }
    }

    #endregion [GetMediaLocationById Message/Response]

    #region [Open2dImaging Message/Response]

    public class Open2dImagingMessage : Message
    {
        public string verb { get; set; }
        public string patientId { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string dob { get; set; }
        public string modality { get; set; }
    }

    #endregion [Open2dImaging Message/Response]

    #region [Open2dPresentation Message/Response]

    public class Open2dPresentationMessage : Message
    {
        public string imageId { get; set; }
    }

    #endregion [Open2dPresentation Message/Response]

    #region [Message/Response]

    /// <summary>
    /// Base of every request; each client method sets v to 1 and message to the command name.
    /// </summary>
    public class Message
    {
        public int v { get; set; }
        public string message { get; set; }
    }

    public class Response
    {
        public int v { get; set; }
        public string message { get; set; }
        public int statusCode { get; set; }
        public string errorMessage { get; set; }
    }

    #endregion [Message/Response]

    #region [Service(s)]

    public class KavoService
    {
        public string displayName { get; set; }
        public string recipientId { get; set; }
        public string userContext { get; set; }
        public string logoData { get; set; }
        public string[] capabilities { get; set; }
    }

    /// <summary>
    /// Connect deserializes the getservicelist reply into this and requires at least one entry in
    /// services.
    /// </summary>
    public class GetServiceListResponse : Response
    {
        public KavoService[] services { get; set; }
    }

    #endregion [Service(s)]
}
