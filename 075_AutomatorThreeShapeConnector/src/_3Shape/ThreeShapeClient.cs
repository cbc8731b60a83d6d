/*
 * Wraps the remote web service in blocking, deadline-bound workflows: resolving a client, creating
 * or updating a patient and selecting it, and creating or selecting a case. Initialize must run
 * before any request, because it sets the base URL and Basic credentials that every call through
 * Get reads. Each command endpoint returns at once, so the caller makes up a request ID, sends it
 * along, and WaitForRequestResult polls GetRequestStatusById with that ID until a finishing code
 * arrives. Each workflow turns its timeout into one deadline, and every step gets only the time
 * left. Replies come back as XML strings and are mapped onto the IXml types.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Automator.Utility;

namespace Automator.ThreeShapeConnector._3Shape
{
    public static class ThreeShapeClient
    {
        // create an http client that does not validate any certificate
        private static readonly HttpClient HttpClient;

        /// <summary>
        /// Both fields are written only by Initialize and read by Get on every request; before the
        /// first Initialize call there is no server address to reach.
        /// </summary>
        private static string _baseUrl;
        /// <summary>
        /// Holds Base64 of UTF-8 "username:password"; for example "bob" and "pw" give "bob:pw",
        /// which encodes to "Ym9iOnB3".
        /// </summary>
        private static string _authorization;

        /// <summary>
        /// Runs once, before the class is first used, so one handler and one HttpClient serve every
        /// request for the life of the process.
        /// </summary>
        static ThreeShapeClient()
        {
            WebRequestHandler webRequestHandler = new WebRequestHandler();
            webRequestHandler.ServerCertificateValidationCallback += (sender, cert, chain, error) => true;
            HttpClient = new HttpClient(webRequestHandler);
        }

        /// <summary>
        /// Reads the stored settings and decrypts the username and password with the same
        /// machine-wide scope that SettingsControl uses to encrypt them.
        /// </summary>
        public static void Initialize()
        {
            string serverHostname = ConnectorSettings.ServerHostname;
            string username = IniSettingsUtility.UnprotectString(ConnectorSettings.Username, DataProtectionScope.LocalMachine);
            string password = IniSettingsUtility.UnprotectString(ConnectorSettings.Password, DataProtectionScope.LocalMachine);

            Initialize(serverHostname, username, password);
        }

        /// <summary>
        /// Only builds strings and logs, so a wrong hostname or credential shows up on the first
        /// request. The port and path are fixed, so the hostname must not include a scheme or a
        /// port.
        /// </summary>
        public static void Initialize(string serverHostname, string username, string password)
        {
            // e.g. https://localhost:5484/DentalDesktop/WebService/
            _baseUrl = @"https://" + serverHostname + @":5484/DentalDesktop/WebService/";
            // The colon joins the two parts as the HTTP Basic scheme requires, which means a
            // username that contains a colon cannot be told apart from the password.
            _authorization = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));

            Connector.Logger.LogInfo("Initialized 3Shape Client with base url: " + _baseUrl);
        }

        /// <summary>
        /// Resolves the client ID, then tries UpdatePatient. If that request ends with status 106,
        /// it creates the patient, and in every case it finally selects the patient. The client ID
        /// is returned so callers can pass it on to CreateCase or SelectCase. A fault or time-out
        /// at any step throws, and later steps do not run.
        /// </summary>
        public static string CreateAndSelectPatient(TimeSpan timeout, Automator.Connector.Patient patient)
        {
            // Every step below gets only the time left before this shared deadline; for example,
            // with a 30 s timeout, if finding the client takes 4 s, UpdatePatient's token gets
            // about 26 s.
            System.DateTime stop = System.DateTime.Now + timeout;
            bool createPatient = false;

            // The client hostname comes from the stored settings; a blank value means this machine
            // (see GetClientId).
            string clientId = GetClientId(stop - System.DateTime.Now, ConnectorSettings.ClientHostname);

            using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
            {
                Task<string> requestIdTask = ThreeShapeClient.UpdatePatient(patient, clientId, cts.Token);
                // If the token fires, Wait itself throws OperationCanceledException, so the caller
                // sees that exception rather than the messages below.
                requestIdTask.Wait(cts.Token);

                if (requestIdTask.IsFaulted)
                {
                    if (requestIdTask.Exception != null)
                    {
                        // Flatten pulls nested AggregateExceptions up into one level, so the inner
                        // HTTP or XML error can be read directly.
                        throw requestIdTask.Exception.Flatten();
                    }
                    else
                    {
                        throw new Exception("UpdatePatient task faulted!");
                    }
                }
                else if (requestIdTask.IsCanceled)
                {
                    throw new Exception("UpdatePatient task timed out!");
                }
                else
                {
                    RequestStatus status = WaitForRequestResult(stop - System.DateTime.Now, requestIdTask.Result);

                    // Status 106 is one of WaitForRequestResult's finishing codes, so it comes
                    // back here instead of throwing, and it triggers a create. Codes 0 and 4 mean
                    // the update is done.
                    if (status.StatusCode == 106)
                    {
                        createPatient = true;
                    }
                }
            }

            if (createPatient)
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
                {
                    // MergePatient=True is sent only on create; the other query values match
                    // UpdatePatient's.
                    Task<string> requestIdTask = ThreeShapeClient.CreatePatient(patient, clientId, cts.Token);
                    requestIdTask.Wait(cts.Token);

                    if (requestIdTask.IsFaulted)
                    {
                        if (requestIdTask.Exception != null)
                        {
                            throw requestIdTask.Exception.Flatten();
                        }
                        else
                        {
                            throw new Exception("CreatePatient task faulted!");
                        }
                    }
                    else if (requestIdTask.IsCanceled)
                    {
                        throw new Exception("CreatePatient task timed out!");
                    }
                    else
                    {
                        RequestStatus status = WaitForRequestResult(stop - System.DateTime.Now, requestIdTask.Result);
                    }
                }
            }

            using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
            {
                // Selects by patient.Guid, the same value sent as both PatientId and IntegrationId
                // on create and update, so this finds the patient just written.
                Task<string> requestIdTask = ThreeShapeClient.SelectPatient(patient.Guid, clientId, cts.Token);
                requestIdTask.Wait(cts.Token);

                if (requestIdTask.IsFaulted)
                {
                    if (requestIdTask.Exception != null)
                    {
                        throw requestIdTask.Exception.Flatten();
                    }
                    else
                    {
                        throw new Exception("SelectPatient task faulted!");
                    }
                }
                else if (requestIdTask.IsCanceled)
                {
                    throw new Exception("SelectPatient task timed out!");
                }
                else
                {
                    RequestStatus status = WaitForRequestResult(stop - System.DateTime.Now, requestIdTask.Result);
                }
            }

            return clientId;
        }

        /// <summary>
        /// One CreateCase request, polled until done. Any finishing status, even 106 or 107,
        /// returns normally; only -1, a fault or a time-out throws.
        /// </summary>
        public static void CreateCase(TimeSpan timeout, string clientId, string patientId)
        {
            System.DateTime stop = System.DateTime.Now + timeout;

            using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
            {
                Task<string> requestIdTask = ThreeShapeClient.CreateCase(patientId, clientId, cts.Token);
                requestIdTask.Wait(cts.Token);

                if (requestIdTask.IsFaulted)
                {
                    if (requestIdTask.Exception != null)
                    {
                        throw requestIdTask.Exception.Flatten();
                    }
                    else
                    {
                        throw new Exception("CreateCase task faulted!");
                    }
                }
                else if (requestIdTask.IsCanceled)
                {
                    throw new Exception("CreateCase task timed out!");
                }
                else
                {
                    RequestStatus status = WaitForRequestResult(stop - System.DateTime.Now, requestIdTask.Result);
                }
            }
        }

        /// <summary>
        /// Unlike CreateCase, this turns status 107 into an exception, so a missing case is
        /// reported to the caller and not silently passed over.
        /// </summary>
        public static void SelectCase(TimeSpan timeout, string clientId, string caseId)
        {
            System.DateTime stop = System.DateTime.Now + timeout;

            using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
            {
                Task<string> requestIdTask = ThreeShapeClient.SelectCase(caseId, clientId, cts.Token);
                requestIdTask.Wait(cts.Token);

                if (requestIdTask.IsFaulted)
                {
                    if (requestIdTask.Exception != null)
                    {
                        throw requestIdTask.Exception.Flatten();
                    }
                    else
                    {
                        throw new Exception("SelectCase task faulted!");
                    }
                }
                else if (requestIdTask.IsCanceled)
                {
                    throw new Exception("SelectCase task timed out!");
                }
                else
                {
                    RequestStatus status = WaitForRequestResult(stop - System.DateTime.Now, requestIdTask.Result);

                    if (status.StatusCode == 107)
                    {
                        throw new Exception($"Case was not found. Code: {status.StatusCode} Description: {status.StatusDescription}");
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server for every available client and returns the ID of the first whose
        /// hostname matches, ignoring case. It throws if the list is empty or nothing matches.
        /// </summary>
        private static string GetClientId(TimeSpan timeout, string hostname)
        {
            Connector.Logger.LogInfo($"Getting client list with {timeout} timeout.");

            using (CancellationTokenSource cts = new CancellationTokenSource(timeout))
            {
                //get the list of clients if any available
                Task<ArrayOfClientInfo> getClientsTask = ThreeShapeClient.GetAvailableClientList(cts.Token);

                getClientsTask.Wait(cts.Token);

                if (getClientsTask.IsFaulted)
                {
                    if (getClientsTask.Exception != null)
                    {
                        //wrap it
                        throw getClientsTask.Exception.Flatten();
                    }
                    else
                    {
                        throw new Exception("GetAvailableClientList task faulted!");
                    }
                }
                else if (getClientsTask.IsCanceled)
                {
                    throw new Exception("GetAvailableClientList task timed out!");
                }
                else
                {
                    //if client is not specified, then the client on this PC is used
                    if (string.IsNullOrEmpty(hostname))
                    {
                        // For example, on a machine named LAB-PC with a blank client setting, a
                        // client reported as "lab-pc" is matched.
                        hostname = System.Environment.MachineName;
                    }

                    ArrayOfClientInfo result = getClientsTask.Result;

                    if (result.Clients == null || result.Clients.Length == 0)
                    {
                        throw new Exception("No clients were found.");
                    }

                    // The comparison uses the current culture and ignores case; if several clients
                    // share a hostname, the first in the server's order wins.
                    ClientInfo matchingClient = result.Clients.FirstOrDefault(ci => ci.Hostname.Equals(hostname, StringComparison.CurrentCultureIgnoreCase));

                    if (matchingClient == null)
                    {
                        throw new Exception($"No clients were found that matched the specified hostname: {hostname}");
                    }

                    return matchingClient.ClientId;
                }
            }
        }

        /// <summary>
        /// Polls the status endpoint for one request ID until a finishing code arrives, the service
        /// reports -1, or the deadline passes. Each poll gets its own token limited to the time
        /// left.
        /// </summary>
        private static RequestStatus WaitForRequestResult(TimeSpan timeout, string requestId)
        {
            System.DateTime stop = System.DateTime.Now + timeout;

            RequestStatus status;

            // poll the RequestStatus service until the result of the request is ready
            bool completed = false;
            do
            {
                // don't want to check too often
                System.Threading.Thread.Sleep(100);

                using (CancellationTokenSource cts = new CancellationTokenSource(stop - System.DateTime.Now))
                {
                    Task<RequestStatus> requestStatusTask = ThreeShapeClient.GetRequestStatusById(requestId, cts.Token);
                    requestStatusTask.Wait(cts.Token);

                    if (requestStatusTask.IsFaulted)
                    {
                        if (requestStatusTask.Exception != null)
                        {
                            throw requestStatusTask.Exception.Flatten();
                        }
                        else
                        {
                            throw new Exception("GetRequestStatusById task faulted!");
                        }
                    }
                    else if (requestStatusTask.IsCanceled)
                    {
                        throw new Exception("GetRequestStatusById task timed out!");
                    }
                    else
                    {
                        status = requestStatusTask.Result;

                        // status code of 0 means it is complete
                        // status code 4: Archive / Backup
                        // status code 106 means patient not found (so the patient may be created)
                        // status code 107 means case not found (so the case may be created)
                        if (status.StatusCode == 0 || status.StatusCode == 4 || status.StatusCode == 106 || status.StatusCode == 107)
                        {
                            completed = true;
                        }
                        // status code of -1 means something went wrong
                        else if (status.StatusCode == -1)
                        {
                            throw new Exception($"An error occurred during request monitoring. Code: {status.StatusCode} Description: {status.StatusDescription}");
                        }
                        // some other status code means it is not complete yet
                        else
                        {
                            // The deadline is checked only after an unfinished status; with a 2 s
                            // timeout that allows roughly twenty 100 ms sleeps plus the time each
                            // request takes.
                            if (System.DateTime.Now > stop)
                            {
                                throw new Exception("The maximum timeout was exceeding during request monitoring.");
                            }
                        }
                    }
                }
            }
            while (!completed);
            return status;
        }

        #region API
        /// <summary>
        /// This function returns the basic information about all 3Shape
        /// applications available in the LAN.
        /// The root element of the response contains zero or more 'ClientInfo' elements.
        /// </summary>
        public static async Task<ArrayOfClientInfo> GetAvailableClientList(CancellationToken cancellationToken)
        {
            // The inner await fetches the raw XML, and the outer one maps it onto
            // ArrayOfClientInfo.
            return await DeserializeXmlString<ArrayOfClientInfo>(await Get(@"GetAvailableClientList", cancellationToken).ConfigureAwait(false));
        }

        /// <summary>
        /// This function triggers the creation and selection of a new patient.
        /// The service responded with an empty response immediately after it starts processing the request.
        /// The caller should check for the completion of the requested operation via the '/GetRequestStatusById' service.
        /// </summary>
        public static async Task<string> CreatePatient(Automator.Connector.Patient patient, string clientId, CancellationToken cancellationToken)
        {
            // The ID is made here, sent with the request, and returned so the caller can poll with
            // it, because the response body is ignored.
            string requestId = Guid.NewGuid().ToString();

            // Only the names are URL-escaped. ToShortDateString follows the current culture, so 3
            // March 1980 is sent as 3/3/1980 on en-US and 03.03.1980 on de-DE.
            await Get(
                @"CreatePatient?FirstName=" + Uri.EscapeDataString(patient.FirstName ?? string.Empty) +
                @"&LastName=" + Uri.EscapeDataString(patient.LastName ?? string.Empty) +
                @"&DateOfBirth=" + patient.DateOfBirth.ToShortDateString() +
                @"&PatientId=" + patient.Guid +
                @"&IntegrationId=" + patient.Guid +
                @"&ClientId=" + clientId +
                @"&RequestId=" + requestId +
                @"&MergePatient=True", cancellationToken).ConfigureAwait(false);

            return requestId;
        }

        /// <summary>
        /// This function triggers the update of an existing patient.
        /// The service responded with an empty response immediately after it starts processing the request.
        /// The caller should check for the completion of the requested operation via the '/GetRequestStatusById' service.
        /// </summary>
        public static async Task<string> UpdatePatient(Automator.Connector.Patient patient, string clientId, CancellationToken cancellationToken)
        {
            string requestId = Guid.NewGuid().ToString();

            // Same query values as CreatePatient, without MergePatient; a patient the server does
            // not know ends with status 106 when polled.
            await Get(
                @"UpdatePatient?FirstName=" + Uri.EscapeDataString(patient.FirstName ?? string.Empty) +
                @"&LastName=" + Uri.EscapeDataString(patient.LastName ?? string.Empty) +
                @"&DateOfBirth=" + patient.DateOfBirth.ToShortDateString() +
                @"&PatientId=" + patient.Guid +
                @"&IntegrationId=" + patient.Guid +
                @"&ClientId=" + clientId +
                @"&RequestId=" + requestId, cancellationToken).ConfigureAwait(false);

            return requestId;
        }

        /// <summary>
        /// This function triggers the selection of an existing patient.
        /// The service responded with an empty response immediately after it starts processing the request.
        /// The caller should check for the completion of the requested operation via the '/GetRequestStatusById' service.
        /// </summary>
        public static async Task<string> SelectPatient(string patientId, string clientId, CancellationToken cancellationToken)
        {
            string requestId = Guid.NewGuid().ToString();

            // The patientId argument is sent as IntegrationId, which is why CreateAndSelectPatient
            // passes patient.Guid here.
            await Get(
                @"SelectPatient?IntegrationId=" + patientId +
                @"&ClientId=" + clientId +
                @"&RequestId=" + requestId, cancellationToken).ConfigureAwait(false);

            return requestId;
        }

        /// <summary>
        /// This function triggers the creation of a new case.
        /// The service responded with an empty response immediately after it starts processing the request.
        /// The caller should check for the completion of the requested operation via the '/GetRequestStatusById' service.
        /// </summary>
        public static async Task<string> CreateCase(string patientId, string clientId, CancellationToken cancellationToken)
        {
            string requestId = Guid.NewGuid().ToString();

            // The case is tied to the patient through IntegrationId, the same value used when the
            // patient was created.
            await Get(
                @"CreateCase?IntegrationId=" + patientId +
                @"&ClientId=" + clientId +
                @"&RequestId=" + requestId, cancellationToken).ConfigureAwait(false);

            return requestId;
        }

        /// <summary>
        /// This function triggers the selection of an existing case.
        /// The service responded with an empty response immediately after it starts processing the request.
        /// The caller should check for the completion of the requested operation via the '/GetRequestStatusById' service.
        /// </summary>
        public static async Task<string> SelectCase(string caseId, string clientId, CancellationToken cancellationToken)
        {
            string requestId = Guid.NewGuid().ToString();

            await Get(
                @"SelectCase?CaseId=" + caseId +
                @"&ClientId=" + clientId +
                @"&RequestId=" + requestId, cancellationToken).ConfigureAwait(false);

            return requestId;
        }

        /// <summary>
        /// This function returns the status of a requested operation.
        /// </summary>
        public static async Task<RequestStatus> GetRequestStatusById(string requestId, CancellationToken cancellationToken)
        {
            // Returns one RequestStatus parsed from the reply; WaitForRequestResult calls this on
            // every poll.
            return await DeserializeXmlString<RequestStatus>(await Get(@"GetRequestStatusById?Id=" + requestId, cancellationToken).ConfigureAwait(false));
        }

        /// <summary>
        /// This function returns information about all cases that have been sent for the given patient
        /// filtered by 'ClientId'.
        /// The 'PatientId' element should match the patient integration ID in 3Shape Design Software.
        /// </summary>
        public static async Task<ArrayOfCaseInfo> GetCasesInformation(string patientId, CancellationToken cancellationToken)
        {
            // The patientId is sent unescaped as the PatientId query value, and the reply is
            // mapped onto ArrayOfCaseInfo.
            return await DeserializeXmlString<ArrayOfCaseInfo>(await Get(@"GetCasesInformation?PatientId=" + patientId, cancellationToken).ConfigureAwait(false));
        }

        /// <summary>
        /// This function returns the data of an image attached to a case.
        /// </summary>
        public static async Task<byte[]> GetAttachedImage(string caseId, string attachedImageId, CancellationToken cancellationToken)
        {
            // The reply carries the image as Base64 text inside a base64Binary element, which
            // DeserializeXmlBinary decodes to raw bytes.
            return await DeserializeXmlBinary(await Get(@"GetAttachedImage?CaseId=" + caseId + "&AttachedImageId=" + attachedImageId, cancellationToken).ConfigureAwait(false));
        }
        #endregion

        /// <summary>
        /// Sends one GET to the base URL plus the endpoint and returns the reply body as text. Any
        /// non-success HTTP status throws HttpRequestException from EnsureSuccessStatusCode, which
        /// the workflow methods receive as a faulted task.
        /// </summary>
        private static async Task<string> Get(string endPoint, CancellationToken cancellationToken)
        {
            Connector.Logger.LogInfo("Http Get to endpoint: " + endPoint);

            // The header is set again before each request, so a new Initialize call takes effect
            // on the very next request.
            HttpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", _authorization);

            using (HttpResponseMessage response = await HttpClient.GetAsync(_baseUrl + endPoint, cancellationToken).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                Connector.Logger.LogInfo("Get was successful.");

                string xml = await response.Content.ReadAsStringAsync();

                // The whole reply body is logged, including large Base64 image data from
                // GetAttachedImage.
                Connector.Logger.LogInfo("Response xml: " + xml);

                return xml;
            }
        }

        /// <summary>
        /// Copies the text into a memory stream and lets XmlSerializer read it as T.
        /// </summary>
        private static async Task<T> DeserializeXmlString<T>(string xml)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    // Trimming removes leading whitespace, which would make an XML declaration
                    // illegal and cause parsing to fail.
                    await writer.WriteAsync(xml.Trim());
                    await writer.FlushAsync();
                    // Rewinds to the start; otherwise the reader would begin at the end of the
                    // data just written and find nothing to read.
                    stream.Position = 0;

                    // Fragment conformance lets the reader accept content that is not a fully
                    // formed document with an XML declaration.
                    using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment }))
                    {
                        // The root element must carry T's class name, or Deserialize throws
                        // InvalidOperationException.
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        return (T)serializer.Deserialize(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Pulls the Base64 text of the first base64Binary element out of the reply and decodes it
        /// to bytes.
        /// </summary>
        private static async Task<byte[]> DeserializeXmlBinary(string xml)
        {
            //DecodeBase64
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    await writer.WriteAsync(xml.Trim());
                    await writer.FlushAsync();
                    stream.Position = 0;

                    // Async must be true, or ReadInnerXmlAsync below throws
                    // InvalidOperationException.
                    XmlReaderSettings settings = new XmlReaderSettings() { Async = true, ConformanceLevel = ConformanceLevel.Fragment };

                    using (XmlReader reader = XmlReader.Create(stream, settings))
                    {
                        // Skips ahead to the first element named exactly base64Binary, wherever it
                        // sits in the reply.
                        if (!reader.ReadToFollowing("base64Binary"))
                        {
                            throw new Exception("base64Binary element was not found.");
                        }

                        // The element's inner text is decoded; text that is not valid Base64
                        // throws FormatException.
                        return Convert.FromBase64String(await reader.ReadInnerXmlAsync());
                    }
                }
            }
        }
    }
}
