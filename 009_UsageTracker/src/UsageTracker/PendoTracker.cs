/*
 * Posts usage events as JSON to a tracking endpoint. Start fills the header dictionary with the
 * integration key; requests built before it carry no headers. TrackEvent uses the serial from the
 * latest StartSession as account and the session id as visitor, and turns the value into named
 * properties when it is written as name:value lines, or into one event_value property otherwise,
 * cut to a 500-character budget. Sends run unawaited; their tasks are pruned as new sends start
 * and drained by Stop, and responses are logged when a registry flag enables debug mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Rallato.Common.Helpers;
using Rallato.HttpBase;
using Rallato.UsageTracker;
using UsageTracker.Pendo;

namespace UsageTracker
{
    public class PendoTracker : HttpBase, IThirdPartyTracker
    {
        private Dictionary<string, string> headers;
        /// <summary>
        /// Static, so every instance shares the logger made by the first one and one cached debug
        /// setting.
        /// </summary>
        private static ITrackLogger _logger;
        private static bool? isDebugMode;

        public PendoTracker()
        {
            if (_logger == null)
            {
                _logger = GetLogger();
            }
        }

        protected virtual ITrackLogger GetLogger()
        {
            return new WindowsEventLogger();
        }

        const string APISecret = "YOUR_PENDO_INTEGRATION_KEY";
        const string TrackUrl = "https://app.pendo.io/data/track";

        public void Start()
        {
            headers = new Dictionary<string, string>
            {
                {"x-pendo-integration-key", APISecret},
            };
        }

        private object lockObject = new object();
        private List<Task> Tasks = new List<Task>();
        private string serialNumber = "Unknown";

        /// <summary>
        /// Only records the serial, with null becoming "Unknown"; one serial is kept per tracker,
        /// so the latest call sets the account for every later event.
        /// </summary>
        public void StartSession(string serial, string sessionId)
        {
            if(serialNumber != serial)
            {
                serialNumber = serial ?? "Unknown";
            }            
        }

        /// <summary>
        /// Prunes finished tasks until none remain or 2000 passes have run.
        /// </summary>
        public void Stop()
        {
            var waitCount = 2000;
            lock (Tasks)
            {
                do
                {
                    waitCount--;
                    ClearCompletedTask();
                } while (Tasks.Count > 0 && waitCount > 0);
            }
        }

        public void StopSession(string sessionId)
        {
        }

        /// <summary>
        /// Matches text made only of name:value lines, each with a character on both sides of a
        /// colon, split by CRLF or LF with optional trailing breaks. Example: "a:1\nb:2" matches,
        /// "plain text" does not.
        /// </summary>
        private readonly Regex PropertyFormat = new Regex("^(.+:.+((\\r\\n)|\\n)+)*.+:.+((\\r\\n)|\\n|)*$", RegexOptions.Compiled);
        /// <summary>
        /// Each run of whitespace, slashes, backslashes, pipes, commas, parentheses, brackets, dots
        /// or underscores collapses to one underscore.
        /// </summary>
        private readonly Regex InvalidCharacters = new Regex(@"[\s/|\\\||,|\(|\)|\[|\]|\.|_]+", RegexOptions.Compiled);
        private readonly Regex ExtraWhitespace = new Regex(@"\s+", RegexOptions.Compiled);
        /// <summary>
        /// The name is trimmed, whitespace runs become underscores and it is upper-cased, so " open
        /// file " becomes "OPEN_FILE". eventName, eventCategory and eventValue must not be null.
        /// </summary>
        public void TrackEvent(string eventCategory, string eventName, string eventValue, string sessionId = null)
        {
            var trackEvent = new PendoTrackEvent
            {
                Event = ExtraWhitespace.Replace(eventName.Trim(), "_").ToUpperInvariant(),
            };
            // A blank serial or "unknown" in any casing leaves AccountId null.
            if (!string.IsNullOrWhiteSpace(serialNumber) && serialNumber.ToLowerInvariant() != "unknown")
            {
                trackEvent.AccountId = serialNumber.ToUpperInvariant();
            }
            // Without a session id the visitor is serial plus machine name, such as "S1M" for
            // serial S1 on machine M.
            trackEvent.VisitorId = string.IsNullOrWhiteSpace(sessionId) ? serialNumber + Environment.MachineName : sessionId;
            trackEvent.Properties.Add("module", ExtraWhitespace.Replace(eventCategory.Trim(), "_"));
            trackEvent.Properties.Add("version", GetProgramVersion());
            TrackEventProperties(trackEvent, eventValue);
            SendTrackEvent(trackEvent);
        }

        private void TrackEventProperties(PendoTrackEvent trackEvent, string eventValue)
        {
            if (PropertyFormat.IsMatch(eventValue))
            {
                TrackFormattedEventProperties(trackEvent, eventValue);
            }
            else
            {
                var currentPropertiesSize = GetCurrentPropertiesSize(trackEvent);
                var availablePropertyStringSize = (MaxPropertySize - (currentPropertiesSize + DefaultProperty.Length + JsonFormattingSize));
                // remove return characters
                eventValue = ExtraWhitespace.Replace(eventValue.Trim(), " ");
                eventValue = eventValue.Length > availablePropertyStringSize ? eventValue.Substring(0, availablePropertyStringSize) : eventValue;
                trackEvent.Properties.Add(DefaultProperty, eventValue);
            }
        }

        private void TrackFormattedEventProperties(PendoTrackEvent trackEvent, string eventValue)
        {
            var propertyValues = eventValue.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var propertyValue in propertyValues)
            {
                var propertyNameValue = propertyValue.Split(new[] { ':' }, 2);
                AddFormattedProperty(trackEvent, propertyNameValue[0].Trim(), propertyNameValue[1].Trim());
                // The loop ends early only when the size equals 500 exactly; lines that no longer
                // fit are skipped by AddFormattedProperty.
                if (GetCurrentPropertiesSize(trackEvent) == MaxPropertySize)
                {
                    break;
                }
            }
        }

        private void AddFormattedProperty(PendoTrackEvent trackEvent, string propertyName, string propertyValue)
        {
            // Wrapping in underscores before collapsing gives "Page Name" the key "_Page_Name_",
            // so formatted keys start with an underscore and cannot equal Time, module or version;
            // keys are then cut to 32 characters.
            propertyName = InvalidCharacters.Replace("_" + propertyName + "_", "_");
            propertyName = propertyName.Length > MaxPropertyNameSize ? propertyName.Substring(0, MaxPropertyNameSize) : propertyName;
            var currentPropertiesSize = GetCurrentPropertiesSize(trackEvent);
            var availablePropertyStringSize = (MaxPropertySize - (currentPropertiesSize + propertyName.Length + JsonFormattingSize));
            // A property with no room for even one character is skipped; the indexer makes a
            // repeated name overwrite the earlier value.
            if (availablePropertyStringSize > 0)
            {
                // remove return characters
                propertyValue = ExtraWhitespace.Replace(propertyValue, " ");
                propertyValue = propertyValue.Length > availablePropertyStringSize ? propertyValue.Substring(0, availablePropertyStringSize) : propertyValue;
                trackEvent.Properties[propertyName] = propertyValue;
            }
        }

        private static int GetCurrentPropertiesSize(PendoTrackEvent trackEvent)
        {
            return trackEvent.Properties.Select(pair => pair.Key.Length + pair.Value.Length + JsonFormattingSize).Sum();
        }

        protected virtual string GetProgramVersion()
        {
            // Falls back to "Cannot Determine" when there is no entry assembly, such as under an
            // unmanaged host.
            var classPath = System.Reflection.Assembly.GetEntryAssembly()?.Location;
            if (classPath != null)
            {
                var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(classPath);
                if (versionInfo != null)
                {
                    return versionInfo.FileVersion;
                }
            }
            return "Cannot Determine";
        }

        /// <summary>
        /// Fires the POST without waiting; ContinueWith logs the response once it arrives, and the
        /// task is kept under lockObject while finished ones are pruned, so the list holds only
        /// sends in flight.
        /// </summary>
        protected virtual void SendTrackEvent(PendoTrackEvent trackEvent)
        {
            var debugOn = IsDebugMode();
            var request = BuildRequest(TrackUrl, headers);
            if (debugOn)
                _logger?.WriteToLog("Request successfully built");
            var json = JsonHelper.ToJson(trackEvent);
            if (debugOn)
                _logger?.WriteToLog("Request body: " + json);
            request.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
            var task = Client.SendAsync(request).ContinueWith(LogResult);
            task.ConfigureAwait(false);

            lock (lockObject)
            {
                Tasks.Add(task);
                ClearCompletedTask();
            }
        }

        private static HttpRequestMessage BuildRequest(string url, IDictionary<string, string> header)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
            if (header != null)
            {
                foreach (var pair in header)
                {
                    requestMessage.Headers.Add(pair.Key, pair.Value);
                }
            }
            return requestMessage;
        }

        private void LogResult(Task<HttpResponseMessage> response)
        {
            if (response == null)
            {
                if (IsDebugMode()) _logger?.WriteToLog("Response was null");
                return;
            }
            // Reading Result rethrows a failed send inside this continuation, ending the stored
            // task as faulted.
            var result = response.Result;
            if (result == null)
            {
                if (IsDebugMode()) _logger?.WriteToLog("Result was null");
                return;
            }
            var responseText = result.Content.ReadAsStringAsync().Result;
            if (IsDebugMode()) _logger?.WriteToLog($"Response[{result.StatusCode}]: {responseText}");
        }

        private void ClearCompletedTask()
        {
            Tasks = Tasks.Where(t => !t.IsCompleted).ToList();
        }

        /// <summary>
        /// Per-pair allowance for JSON punctuation: two quotes around the key, two around the
        /// value, a colon and a comma.
        /// </summary>
        private const int JsonFormattingSize = 6;
        private const int MaxPropertySize = 500;
        private const int MaxPropertyNameSize = 32;
        private const string DefaultProperty = "event_value";

        /// <summary>
        /// Reads the DebugTracker registry value once per process and caches it; only the text "1"
        /// turns logging on, and a missing key or read error counts as off.
        /// </summary>
        private bool IsDebugMode()
        {
            if (isDebugMode == null)
            {
                try
                {
                    if (
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            "SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\General")?.GetValue("DebugTracker")
                            ?.ToString() == "1")
                    {
                        isDebugMode = true;
                    }
                    else
                    {
                        isDebugMode = false;
                    }
                }
                catch
                {
                    isDebugMode = false;
                }
            }

            return isDebugMode.GetValueOrDefault();
        }
    }
}
