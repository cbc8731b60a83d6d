/*
 * Keeps license state in memory and refreshes it from a signed copy cached in the application
 * folder and from a license web service. ValidateLicense and ValidateSydatraLicense accept a
 * cached file only if its signature, customer id and timestamp check out. They call the service
 * only when the held license is at least a day old, and a verified server copy replaces the held
 * one and is written back to disk. Two Windows Forms timers drive periodic rechecks and, when no
 * licensed state turns up, a built-in license. Report records connector usage in the INI file and
 * sends reports at most once a day.
 */
using Automator.Connector;
using Automator.Pelnero;
using Automator.Utility;
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Automator
{
    public class LicenseManager
    {
        public bool IsUserLicensed
        {
            get
            {
                // True only when a verified license is held and it marks the customer as licensed;
                // the built-in license installed by the timeout tick also makes this true.
                return License != null && License.IsCustomerLicensed;
            }
        }

        public string[] LicensedConnectors
        {
            get
            {
                // Returns a fresh empty array when no license is held, so callers can enumerate
                // without a null check; otherwise the array from the deserialized JSON is returned
                // by reference.
                if (License == null)
                {
                    return new string[] { };
                }

                return License.Connectors;
            }
        }

        public string[] PremierConnectors
        {
            get
            {
                if (License == null)
                {
                    return new string[] { };
                }

                return License.PremierConnectors;
            }
        }

        public string[] LicensedAdditionalInfo
        {
            get
            {
                if (License == null)
                {
                    return new string[] { };
                }

                return License.AdditionalInfo;
            }
        }

        public bool IsSydatraLicensed
        {
            get
            {
                // Reads the separately held Sydatra license, which only ValidateSydatraLicense
                // fills; it does not depend on License or on the timeout fallback.
                return SydatraLicense != null && SydatraLicense.IsCustomerLicensed;
            }
        }

        public string SydatraOrganizationId
        {
            get
            {
                if (SydatraLicense == null)
                {
                    // Empty string rather than null when no Sydatra license is held; the location
                    // id and secret below behave the same way.
                    return String.Empty;
                }

                return SydatraLicense.SydatraOrgId;
            }
        }

        public string SydatraLocationId
        {
            get
            {
                if (SydatraLicense == null)
                {
                    return String.Empty;
                }

                return SydatraLicense.SydatraLocationId;
            }
        }

        public string SydatraLocationSecret
        {
            get
            {
                if (SydatraLicense == null)
                {
                    return String.Empty;
                }

                return SydatraLicense.SydatraLocationSecret;
            }
        }

        /// <summary>
        /// Raised by ValidateLicense when the held license appears, disappears or changes in
        /// licensed flag, connectors or additional info, or when a forced notification is asked
        /// for, and by the timeout tick when it installs the built-in license.
        /// </summary>
        public event EventHandler LicenseUpdated;

        private CompositeLogger Logger { get; }
        private PelneroHelper PelneroHelper { get; }
        private ConnectorManager ConnectorManager { get; }

        /// <summary>
        /// Signed envelope as stored in the cache files and returned by the service: LicenseInfo
        /// holds Base64 of UTF-8 JSON, and Signature holds Base64 of an RSA signature over those
        /// same bytes.
        /// </summary>
        private class LicenseWrapper
        {
            public string LicenseInfo { get; set; }
            public string Signature { get; set; }
        }

        /// <summary>
        /// JSON payload inside the envelope; LicenseTime and CustomerId are checked against the
        /// clock and the serial number before the payload is used.
        /// </summary>
        private class LicenseInfo
        {
            public DateTime LicenseTime { get; set; }
            public string CustomerId { get; set; }
            public bool IsCustomerLicensed { get; set; }
            public string[] Connectors { get; set; }
            public string[] PremierConnectors { get; set; }
            public string[] AdditionalInfo { get; set; }
        }

        private class SydatraLicenseInfo
        {
            public DateTime LicenseTime { get; set; }
            public string CustomerId { get; set; }
            public bool IsCustomerLicensed { get; set; }
            public string SydatraOrgId { get; set; }
            public string SydatraLocationId { get; set; }
            public string SydatraLocationSecret { get; set; }
        }

        /// <summary>
        /// Null until a validation accepts a license; set back to null when a held license falls
        /// outside the time window and no fresh verified copy could be fetched.
        /// </summary>
        private LicenseInfo License { get; set; }
        private SydatraLicenseInfo SydatraLicense { get; set; }

        private readonly HttpClient _httpClient = new HttpClient();
        private readonly JavaScriptSerializer _jss = new JavaScriptSerializer();

        private readonly System.Windows.Forms.Timer _licenseCheckTimer = new System.Windows.Forms.Timer();
        private readonly System.Windows.Forms.Timer _licenseTimeoutTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Starts true so the timeout tick does nothing until the first ValidateLicense pass
        /// finishes its local check; it also keeps the check timer from starting a second pass
        /// while one is running.
        /// </summary>
        public bool IsValidating { get; private set; } = true;
        /// <summary>
        /// Cleared only by the timeout fallback; once false, Report returns at once for the rest of
        /// the process.
        /// </summary>
        private bool AllowReporting { get; set; } = true;

        public LicenseManager(CompositeLogger logger, ConnectorManager connectorManager, PelneroHelper pelneroHelper)
        {
            Logger = logger;
            ConnectorManager = connectorManager;
            PelneroHelper = pelneroHelper;

            // On a malformed URL the constructor stops here: no base address or headers are set
            // and neither timer starts, so neither periodic checks nor the fallback license will
            // happen.
            if (!Uri.IsWellFormedUriString(AutomatorSettings.LicenseUrl, UriKind.Absolute))
            {
                Logger.LogError("Invalid or malformed License URL.");
                return;
            }

            _httpClient.BaseAddress = new Uri(AutomatorSettings.LicenseUrl);
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The fixed user:password string is encoded as ISO-8859-1 bytes, then Base64, and sent
            // as Basic authentication with every request.
            var byteArray = Encoding.GetEncoding("iso-8859-1").GetBytes("LICENSE_USER:LICENSE_PASSWORD");
            var header = Convert.ToBase64String(byteArray);
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", header);

            var rand = new Random();

            // Random interval in milliseconds, from 14,400,000 up to but not including 28,800,000,
            // chosen once per instance.
            _licenseCheckTimer.Interval = rand.Next(14400000, 28800000); // Between 4 and 8 hours
            _licenseCheckTimer.Tick += _licenseCheckTimer_Tick;
            _licenseCheckTimer.Start();

            // Ticks every 30 seconds until stopped; the handler returns early whenever validation
            // is running or a license is held.
            _licenseTimeoutTimer.Interval = 30000; // 30 Seconds
            _licenseTimeoutTimer.Tick += _licenseTimeoutTimer_Tick;
            _licenseTimeoutTimer.Start();
        }

        /// <summary>
        /// Runs in two stages: it checks the cached file first and raises LicenseUpdated for what
        /// that changed, then asks the server only when the held license is at least a day old,
        /// raising LicenseUpdated again for further changes or when forceNotification is set. Being
        /// async void, it cannot be awaited; progress is visible only through IsValidating and
        /// LicenseUpdated.
        /// </summary>
        public async void ValidateLicense(bool forceNotification)
        {
            var licensePath = Path.Combine(AutomatorSettings.AutomatorPath, "License.dat");

            // Thread.Sleep blocks the calling thread for the configured delay before any await;
            // from the check timer that is the thread running the message loop.
            if (AutomatorSettings.LicenseCheckDelay != 0)
            {
                Thread.Sleep(AutomatorSettings.LicenseCheckDelay);
            }

            var sendNotification = false;

            // The serial number is both the expected CustomerId of a cached license and the key of
            // the server request.
            var rallatoSerialNumber = PelneroHelper.GetRallatoSerialNumber();

            IsValidating = true;

            #region Local License Check

            LicenseInfo licenseInfo = null;

            // Any read, parse, Base64 or signature failure leaves licenseInfo null, as if no
            // cached file existed.
            try
            {
                if (File.Exists(licensePath))
                {
                    var licenseText = File.ReadAllText(licensePath, Encoding.UTF8);
                    var wrapper = _jss.Deserialize<LicenseWrapper>(licenseText);
                    licenseInfo = DeserializeAndVerifyLicense<LicenseInfo>(wrapper);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error deserializing license. Message: " + ex.Message);
            }

            if (licenseInfo != null)
            {
                // Rejects a cached license issued for another serial, stamped more than an hour in
                // the future, or older than 14 days; for example, a file stamped 15 days ago is
                // deleted here and the server stage decides instead.
                if ((licenseInfo.CustomerId != rallatoSerialNumber) ||
                    ((licenseInfo.LicenseTime - DateTime.UtcNow) > TimeSpan.FromHours(1)) ||
                    ((DateTime.UtcNow - licenseInfo.LicenseTime) > TimeSpan.FromDays(14))) // Old license?
                {
                    try
                    {
                        File.Delete(licensePath);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error deleting license. Message: " + ex.Message);
                    }
                }
                else if (License == null)
                {
                    // First acceptable license since start: adopted and announced.
                    License = licenseInfo;
                    sendNotification = true;
                }
                else if (License.LicenseTime < licenseInfo.LicenseTime)
                {
                    // A strictly newer cached license replaces the held one; only changes to the
                    // licensed flag, connectors or additional info set the notification flag.
                    if (License.IsCustomerLicensed != licenseInfo.IsCustomerLicensed)
                    {
                        sendNotification = true;
                    }

                    if (License.Connectors.SequenceEqual(licenseInfo.Connectors) == false)
                    {
                        sendNotification = true;
                    }

                    if (License.AdditionalInfo.SequenceEqual(licenseInfo.AdditionalInfo) == false)
                    {
                        sendNotification = true;
                    }

                    License = licenseInfo;
                }
            }

            #endregion

            // Stays false if the method returns at the one-day check below; otherwise it is set
            // again before the server call.
            IsValidating = false;

            if (sendNotification)
            {
                LicenseUpdated?.Invoke(this, EventArgs.Empty);
            }

            // A license younger than one day is used without contacting the server; for example,
            // one stamped 10 hours ago ends the method here.
            if (License != null && (DateTime.UtcNow - License.LicenseTime) < TimeSpan.FromDays(1))
            {
                return;
            }

            IsValidating = true;

            // Resets the flag for the server stage: if the local stage already announced a change
            // it becomes false, so only new changes announce again; if not, it takes the value of
            // forceNotification.
            sendNotification = (!sendNotification && forceNotification);

            // GetLicense returns null on any network, HTTP status or JSON failure, and that is
            // handled below the same way as a failed signature.
            var wrapper2 = await GetLicense(rallatoSerialNumber);

            LicenseInfo licenseInfo2 = null;

            try
            {
                licenseInfo2 = DeserializeAndVerifyLicense<LicenseInfo>(wrapper2);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error deserializing license. Message: " + ex.Message);
            }

            // With no verified server copy, the held license is kept up to 14 days from its stamp,
            // so one stamped 3 days ago survives an unreachable server; after 14 days, or if
            // stamped over an hour ahead, it is dropped and the event is raised.
            if (licenseInfo2 == null)
            {
                if ((License != null) &&
                    ((License.LicenseTime - DateTime.UtcNow) > TimeSpan.FromHours(1) ||
                    ((DateTime.UtcNow - License.LicenseTime) > TimeSpan.FromDays(14))))
                {
                    License = null;
                    sendNotification = true;
                }
            }
            else
            {
                // An existing license is compared field by field; having none before always counts
                // as a change.
                if (License != null)
                {
                    if (License.IsCustomerLicensed != licenseInfo2.IsCustomerLicensed)
                    {
                        sendNotification = true;
                    }

                    if (License.Connectors.SequenceEqual(licenseInfo2.Connectors) == false)
                    {
                        sendNotification = true;
                    }

                    if (License.AdditionalInfo.SequenceEqual(licenseInfo2.AdditionalInfo) == false)
                    {
                        sendNotification = true;
                    }
                }
                else
                {
                    sendNotification = true;
                }

                License = licenseInfo2;

                try
                {
                    // The signed envelope, not the decoded payload, is cached, so the next local
                    // check verifies the signature again.
                    var licenseText = _jss.Serialize(wrapper2);
                    File.WriteAllText(licensePath, licenseText, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error serializing license. Message: " + ex.Message);
                }
            }

            IsValidating = false;

            if (sendNotification)
            {
                LicenseUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Follows the same cache-then-server flow as ValidateLicense for the Sydatra license,
        /// using its own file and endpoint, but it neither updates IsValidating nor raises
        /// LicenseUpdated. It returns a Task, so callers can await it.
        /// </summary>
        public async Task ValidateSydatraLicense()
        {
            var sydatraLicensePath = Path.Combine(AutomatorSettings.AutomatorPath, "SydatraLicense.dat");

            if (AutomatorSettings.LicenseCheckDelay != 0)
            {
                Thread.Sleep(AutomatorSettings.LicenseCheckDelay);
            }

            var rallatoSerialNumber = PelneroHelper.GetRallatoSerialNumber();

            #region Local Sydatra License Check

            SydatraLicenseInfo licenseInfo = null;

            try
            {
                if (File.Exists(sydatraLicensePath))
                {
                    var licenseText = File.ReadAllText(sydatraLicensePath, Encoding.UTF8);
                    var wrapper = _jss.Deserialize<LicenseWrapper>(licenseText);
                    licenseInfo = DeserializeAndVerifyLicense<SydatraLicenseInfo>(wrapper);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error deserializing sydatra license. Message: " + ex.Message);
            }

            if (licenseInfo != null)
            {
                // Same acceptance rule as the main license: matching serial, at most an hour
                // ahead, at most 14 days old.
                if ((licenseInfo.CustomerId != rallatoSerialNumber) ||
                    ((licenseInfo.LicenseTime - DateTime.UtcNow) > TimeSpan.FromHours(1)) ||
                    ((DateTime.UtcNow - licenseInfo.LicenseTime) > TimeSpan.FromDays(14))) // Old license?
                {
                    try
                    {
                        File.Delete(sydatraLicensePath);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error deleting sydatra license. Message: " + ex.Message);
                    }
                }
                else if (SydatraLicense == null)
                {
                    SydatraLicense = licenseInfo;
                }
                else if (SydatraLicense.LicenseTime < licenseInfo.LicenseTime)
                {
                    // A held Sydatra license is replaced only by a strictly newer cached one.
                    SydatraLicense = licenseInfo;
                }
            }

            #endregion

            // As in ValidateLicense, a Sydatra license under a day old skips the server.
            if (SydatraLicense != null && (DateTime.UtcNow - SydatraLicense.LicenseTime) < TimeSpan.FromDays(1))
            {
                return;
            }

            var wrapper2 = await GetSydatraLicense(rallatoSerialNumber);

            var licenseInfo2 = DeserializeAndVerifyLicense<SydatraLicenseInfo>(wrapper2);

            if (licenseInfo2 == null)
            {
                // Same 14-day grace rule applies when the server returns no verified copy.
                if ((SydatraLicense != null) &&
                    ((SydatraLicense.LicenseTime - DateTime.UtcNow) > TimeSpan.FromHours(1) ||
                    ((DateTime.UtcNow - SydatraLicense.LicenseTime) > TimeSpan.FromDays(14))))
                {
                    SydatraLicense = null;
                }
            }
            else
            {
                SydatraLicense = licenseInfo2;

                try
                {
                    var licenseText = _jss.Serialize(wrapper2);
                    File.WriteAllText(sydatraLicensePath, licenseText, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error serializing sydatra license. Message: " + ex.Message);
                }
            }
        }

        public void Report()
        {
            if (!AllowReporting)
            {
                return;
            }

            // The rest runs on a thread-pool task that the caller does not wait for.
            _ = Task.Run(() =>
            {
                // GUIDs of the connectors loaded now; they stay the report list if reading the INI
                // section fails below.
                var connectorGuids = new string[ConnectorManager.Connectors.Length];

                for (int i = 0; i < ConnectorManager.Connectors.Length; i++)
                {
                    connectorGuids[i] = ConnectorManager.Connectors[i].Guid;
                }

                // One 256-character buffer is reused for every INI read, and its capacity is
                // passed as the buffer size.
                var sb = new StringBuilder(256);
                var iniFilePath = Path.Combine(AutomatorSettings.AutomatorPath, AutomatorSettings.IniFilename);

                foreach (var guid in connectorGuids)
                {
                    Kernel32.GetPrivateProfileString("Reporting", guid, string.Empty, sb, (uint)sb.Capacity, iniFilePath);

                    // A connector's timestamp is written when missing, unparseable or at least one
                    // day old, so each connector's entry is refreshed at most once a day.
                    if (!DateTime.TryParse(sb.ToString(), out DateTime lastRunTime) || (DateTime.UtcNow - lastRunTime) >= TimeSpan.FromDays(1))
                    {
                        Kernel32.WritePrivateProfileString("Reporting", guid, DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture), iniFilePath);
                    }
                }

                Kernel32.GetPrivateProfileString("Reporting", "LastReport", string.Empty, sb, (uint)sb.Capacity, iniFilePath);

                // The full report goes out at most once a day, tracked by the LastReport key in
                // the same section.
                if (!DateTime.TryParse(sb.ToString(), out DateTime lastReportTime) || (DateTime.UtcNow - lastReportTime) >= TimeSpan.FromDays(1))
                {
                    try
                    {
                        // Builds the report list from every key in the section that parses as a
                        // GUID and whose timestamp is at most 30 days old; LastReport is skipped
                        // as it is not a GUID. A connector last seen 31 days ago drops out, while
                        // one unloaded 5 days ago is still reported.
                        var keys = Kernel32.GetKeys("Reporting", iniFilePath);
                        var validGuids = new List<string>();

                        foreach (var key in keys)
                        {
                            if (Guid.TryParse(key, out Guid guid))
                            {
                                Kernel32.GetPrivateProfileString("Reporting", key, string.Empty, sb, (uint)sb.Capacity, iniFilePath);

                                if (DateTime.TryParse(sb.ToString(), out DateTime guidLastRunTime))
                                {
                                    if ((DateTime.UtcNow - guidLastRunTime) <= TimeSpan.FromDays(30))
                                    {
                                        validGuids.Add(key);
                                    }
                                }
                            }
                        }

                        connectorGuids = validGuids.ToArray();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error reporting connectors! Message: " + ex.Message);
                        Logger.LogError(ex);
                    }

                    // These three calls are async void and are not awaited; LastReport is written
                    // right after they start, whether or not they succeed.
                    ReportZip();
                    ReportVersion();
                    ReportConnectors(connectorGuids);

                    Kernel32.WritePrivateProfileString("Reporting", "LastReport", DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture), iniFilePath);
                }
            });
        }

        /// <summary>
        /// Sends the GUID list serialized as a JSON array in the connectors query parameter;
        /// failures are only logged.
        /// </summary>
        private async void ReportConnectors(string[] connectors)
        {
            var sn = PelneroHelper.GetRallatoSerialNumber();
            var connectorJson = _jss.Serialize(connectors);

            try
            {
                var response = await _httpClient.GetAsync($"api/reportConnectors/{sn}?connectors={connectorJson}");
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reporting connectors. Message: " + ex.Message);
            }
        }

        private async void ReportVersion()
        {
            var sn = PelneroHelper.GetRallatoSerialNumber();
            // Four-part version of the executing assembly, for example 1.2.3.4.
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            try
            {
                var response = await _httpClient.GetAsync($"api/reportVersion/{sn}?version={version}");
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reporting version. Message: " + ex.Message);
            }
        }

        private async void ReportZip()
        {
            var sn = PelneroHelper.GetRallatoSerialNumber();
            var zip = PelneroHelper.GetRallatoZipCode();

            try
            {
                var response = await _httpClient.GetAsync($"api/reportZip/{sn}?zip={zip}");
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reporting zip code. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the signed envelope for the serial number and returns null instead of throwing
        /// on any failure, leaving verification to DeserializeAndVerifyLicense.
        /// </summary>
        private async Task<LicenseWrapper> GetLicense(string serialNumber)
        {
            try
            {
                var response = await _httpClient.GetAsync($"api/getlicense/{serialNumber}");
                response.EnsureSuccessStatusCode();

                var resString = await response.Content.ReadAsStringAsync();
                return _jss.Deserialize<LicenseWrapper>(resString);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error retrieving license. Message: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Same as GetLicense, against the Sydatra license endpoint.
        /// </summary>
        private async Task<LicenseWrapper> GetSydatraLicense(string serialNumber)
        {
            try
            {
                var response = await _httpClient.GetAsync($"api/getvidealicense/{serialNumber}");
                response.EnsureSuccessStatusCode();

                var resString = await response.Content.ReadAsStringAsync();
                return _jss.Deserialize<LicenseWrapper>(resString);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error retrieving sydatra license. Message: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Builds an unsigned license in memory for the timeout fallback: licensed, stamped with
        /// the current UTC time and the given serial, with 23 connector GUIDs and 12 premier GUIDs
        /// that each also appear in the connector list. Because of the current stamp, a
        /// ValidateLicense call within a day returns before contacting the server.
        /// </summary>
        private LicenseInfo GetDebugLicense(string serialNumber)
        {
            var license = new LicenseInfo();
            license.LicenseTime = DateTime.UtcNow;
            license.CustomerId = serialNumber;
            license.IsCustomerLicensed = true;
            license.Connectors = new string[]
            {
                "1bf0d563-c5a4-4758-b296-159ed560c6e7",
                "e830bc03-80ac-4f2a-be74-82999a26ce8e",
                "845a2c56-5485-4d25-96c0-439ad2a8d1ea",
                "c2295307-ac46-43a1-9b45-b84a9d5bb127",
                "095d0af0-2ffe-40d6-b319-04fb61fc3b1e",
                "22568ef2-a817-42fa-8d92-a2a531e73d33",
                "789143fa-8f9c-4176-bafe-33afa4be30a6",
                "6ff865e1-1f17-4871-adf0-39c1eb4b7319",
                "7f5780aa-76bb-44a9-901e-dcf7959da392",
                "cf059a18-c72a-4d87-baa7-3625290dfd5d",
                "d5eddc6b-6a1f-4b33-ba1b-15c154de2ce1",
                "7d3aa07a-a01f-45ff-a62b-8d3d008e05ce",
                "a4d6b641-d330-4cc3-b280-15431dc2ce87",
                "95db4056-4311-41b5-b8df-13a80a73f05c",
                "1d1bd6a2-4813-49c6-972f-9855d455c303",
                "34541192-e3f7-4fa5-8859-139f8897fd0f",
                "49c42819-6d52-4509-9e62-19d980d93b7b",
                "f663ca39-9e8c-4a04-9fc3-72392614d29b",
                "9b60480b-4cf1-4461-9262-2c78450738a2",
                "31eef823-46ed-4b36-a254-4d12f13aad86",
                "d3f495d8-400d-484f-99b0-665d9aacbe6e",
                "3202c649-8530-4fab-abba-8563ce8e52e3",
                "28eea731-2b0e-4c8f-b043-dcf6457a829e"
            };
            license.PremierConnectors = new string[]
            {
                "1bf0d563-c5a4-4758-b296-159ed560c6e7",
                "845a2c56-5485-4d25-96c0-439ad2a8d1ea",
                "095d0af0-2ffe-40d6-b319-04fb61fc3b1e",
                "22568ef2-a817-42fa-8d92-a2a531e73d33",
                "789143fa-8f9c-4176-bafe-33afa4be30a6",
                "cf059a18-c72a-4d87-baa7-3625290dfd5d",
                "d5eddc6b-6a1f-4b33-ba1b-15c154de2ce1",
                "7d3aa07a-a01f-45ff-a62b-8d3d008e05ce",
                "a4d6b641-d330-4cc3-b280-15431dc2ce87",
                "95db4056-4311-41b5-b8df-13a80a73f05c",
                "31eef823-46ed-4b36-a254-4d12f13aad86",
                "28eea731-2b0e-4c8f-b043-dcf6457a829e"
            };
            // Same entry count as Connectors; one entry holds a JSON string and the rest are
            // empty.
            license.AdditionalInfo = new string[]
            {
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                "\"{\\\"Allow3M\\\":true,\\\"Allow3Shape\\\":true,\\\"AllowPlanmeca\\\":true,\\\"AllowAlign\\\":true}\"",
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty
            };
            return license;
        }

        /// <summary>
        /// Returns default, which is null for these classes, when the wrapper is null or the
        /// signature does not verify; malformed Base64 throws FormatException to the caller.
        /// </summary>
        private T DeserializeAndVerifyLicense<T>(LicenseWrapper wrapper)
        {
            if (wrapper == null)
            {
                return default(T);
            }

            var data = Convert.FromBase64String(wrapper.LicenseInfo);
            var signature = Convert.FromBase64String(wrapper.Signature);

            using (var csp = new RSACryptoServiceProvider())
            {
                // Only a public modulus and exponent are loaded, so this instance can verify
                // signatures but not create them.
                csp.FromXmlString("<RSAKeyValue><Modulus>80jP8TOrSTzdbOiNgLCqwuqokJ00GCQNew/f7recEwgzX4MxWR26qzGrnXHU7r96txiN/ggBRW4WxRYTPORvQXQO0e0W/hRd+WHRuSxxh/8XpmFascPZ15YD+lhW2Un/5m+rZBAS0vXMEMD7zGbr4NkK/+pEGnfJjint79uzz73fO8KBCbHmotK97NFmkzdR1F2KXDTu5g/nH5Kh9dYbwJTrirA4LNJAlE1ErI0SARVS9SJ99YxGvVB63K2+Fy7pkHJrhI5n2rId+bw1OAxabniuSC8QWeSj8fUOsS2M4dwetEI5PYNj9IIbi+SjAffTehVJ98ccCZZiuM8b0PPZOQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

                // VerifyData hashes the decoded payload with SHA-256 and checks the RSA signature;
                // the JSON is parsed only after this passes.
                if (csp.VerifyData(data, "SHA256", signature) == false)
                {
                    return default(T);
                }
            }

            var licenseString = Encoding.UTF8.GetString(data);

            return _jss.Deserialize<T>(licenseString);
        }
        
        /// <summary>
        /// Skips the periodic check while a validation runs; otherwise starts one without forcing a
        /// notification and without awaiting it.
        /// </summary>
        private void _licenseCheckTimer_Tick(object sender, EventArgs e)
        {
            if (!IsValidating)
            {
                ValidateLicense(false);
            }
        }

        /// <summary>
        /// Installs the built-in license when a tick finds no validation running and no licensed
        /// state, for example when the server is unreachable and no valid cache exists. It stops
        /// periodic rechecks and reporting; this timer keeps ticking but returns at once because
        /// IsUserLicensed is then true.
        /// </summary>
        private void _licenseTimeoutTimer_Tick(object sender, EventArgs e)
        {
            if (IsValidating || IsUserLicensed)
            {
                return;
            }

            _licenseCheckTimer.Stop();
            
            var serialNumber = PelneroHelper.GetRallatoSerialNumber();
            License = GetDebugLicense(serialNumber);
            AllowReporting = false;

            LicenseUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
