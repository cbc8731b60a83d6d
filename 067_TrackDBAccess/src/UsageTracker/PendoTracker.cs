/*
 * Builds usage events and posts them as JSON to a tracking endpoint without waiting for replies.
 * Callers run Start to set the integration-key header, StartSession to set the serial used for
 * account and visitor ids, TrackEvent any number of times, and Stop last to wait for pending
 * posts. TrackEvent normalizes the name, adds module and version properties, and fits the value
 * into a 500-character property budget; name:value lines become separate properties. Post tasks
 * sit in a list that is pruned as they complete. Responses reach a shared logger only when a
 * registry flag turns on debug mode.
 */
using Rallato.Common.Helpers;
using Rallato.UsageTracker;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UsageTracker.Pendo;


namespace UsageTracker
{
    public class PendoTracker : Rallato.HttpBase.HttpBase, IThirdPartyTracker
    {
        /// <summary>
        /// Sent as the integration-key header value built in Start.
        /// </summary>
        private const string APISecret = @"<PENDO_INTEGRATION_KEY>";
        private const string TrackUrl = @"https://app.pendo.io/data/track";

        /// <summary>
        /// Lock taken in SendTrackEvent around adding to and pruning Tasks.
        /// </summary>
        private readonly object lockObject = new object();
        private Dictionary<string, string> headers;
        /// <summary>
        /// Sends still being tracked; each prune replaces this list with a new one.
        /// </summary>
        private List<Task> Tasks = new List<Task>();      
        /// <summary>
        /// Set by StartSession. While blank or Unknown in any case, no AccountId is sent.
        /// </summary>
        private string serialNumber = "Unknown";
        /// <summary>
        /// Matches a value made only of text:text lines, with one or more line breaks between lines
        /// and optional trailing breaks. Example: "user: ab", a line break, then "count: 3".
        /// </summary>
        private readonly Regex PropertyFormat = new Regex("^(.+:.+((\\r\\n)|\\n)+)*.+:.+((\\r\\n)|\\n|)*$", RegexOptions.Compiled);
        /// <summary>
        /// Runs of whitespace, slash, backslash, pipe, comma, parentheses, square brackets, dot or
        /// underscore; each run becomes one underscore in property names.
        /// </summary>
        private readonly Regex InvalidCharacters = new Regex("[\\s/|\\\\|\\||,|\\(|\\)|\\[|\\]|\\.|_]+", RegexOptions.Compiled);
        private readonly Regex ExtraWhitespace = new Regex("\\s+", RegexOptions.Compiled);


        /// <summary>
        /// Shared by all instances and created by the first constructor call, so the first
        /// instance's GetLogger decides the logger for the process.
        /// </summary>
        private static ITrackLogger _logger;
        /// <summary>
        /// Cached registry result from IsDebugMode, shared by all instances for the life of the
        /// process; null until first read.
        /// </summary>
        private static bool? isDebugMode;
        /// <summary>
        /// Overhead added per property when measuring size: name length plus value length plus 6.
        /// </summary>
        private const int jsonFormattingSize = 6;
        /// <summary>
        /// Budget for the summed size of all properties, with Time, module and version included.
        /// </summary>
        private const int maxPropertySize = 500;
        private const int maxPropertyNameSize = 32;
        /// <summary>
        /// Property name used when the value is not in name:value lines.
        /// </summary>
        private const string defaultProperty = "event_value";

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

        /// <summary>
        /// Must run before TrackEvent. Without it headers stays null and BuildRequest sends no
        /// integration-key header.
        /// </summary>
        public void Start()
        {
            headers = new Dictionary<string, string> { { "x-pendo-integration-key", APISecret } };
        }

        /// <summary>
        /// sessionId is ignored. A null serial becomes Unknown, which leaves AccountId out of later
        /// events.
        /// </summary>
        public void StartSession(string serial, string sessionId)
        {
            if (serialNumber != serial)
            {
                serialNumber = serial ?? "Unknown";
            }
        }

        /// <summary>
        /// Loops over ClearCompletedTask at least 2000 times, then keeps looping until no tracked
        /// task is unfinished. It returns only after every pending post and its logging
        /// continuation have completed.
        /// </summary>
        public void Stop()
        {
            var waitTime = 2000;
            lock (Tasks)
            {
                do
                {
                    waitTime--;
                    ClearCompletedTask();
                } while (Tasks.Count > 0 || waitTime > 0);
            }
        }

        /// <summary>
        /// Does nothing; sessions hold no state here.
        /// </summary>
        public void StopSession(string sessionId)
        {

        }

        /// <summary>
        /// eventName and eventCategory are trimmed, so both must be non-null. Example: name "
        /// select  into " becomes SELECT_INTO, and category "My Module" becomes module My_Module. A
        /// blank sessionId makes the visitor id serial plus machine name.
        /// </summary>
        public void TrackEvent(string eventCategory, string eventName, string eventValue, string sessionId = null)
        {
            var trackEvent = new PendoTrackEvent();
            trackEvent.Event = ExtraWhitespace.Replace(eventName.Trim(), "_").ToUpperInvariant();
            if (!string.IsNullOrWhiteSpace(serialNumber) && serialNumber.ToLowerInvariant() != "unknown")
            {
                trackEvent.AccountId = serialNumber.ToUpperInvariant();
            }
            trackEvent.VisitorId = string.IsNullOrWhiteSpace(sessionId) ? serialNumber + Environment.MachineName : sessionId;
            trackEvent.Properties.Add("module", ExtraWhitespace.Replace(eventCategory.Trim(), "_"));
            trackEvent.Properties.Add("version", GetProgramVersion());

            // Runs after module and version are added, so the value's budget already counts them.
            TrackEventProperties(trackEvent, eventValue);

            // Returns once the post is started; no result or error comes back to the caller.
            SendTrackEvent(trackEvent);
        }

        /// <summary>
        /// A plain value goes under event_value, with whitespace runs collapsed to one space, cut
        /// to what the budget leaves. Example: Time (4+8+6=18), module DORVEFEN (6+8+6=20) and a
        /// 7-character version (7+7+6=20) use 58, so 500-(58+11+6)=425 characters remain.
        /// </summary>
        private void TrackEventProperties(PendoTrackEvent trackEvent, string eventValue)
        {
            if (PropertyFormat.IsMatch(eventValue))
            {
                TrackFormattedEventProperties(trackEvent, eventValue);
                return;
            }

            var currentPropertiesSize = GetCurrentPropertiesSize(trackEvent);
            var availableValueSize = maxPropertySize - (currentPropertiesSize + defaultProperty.Length + jsonFormattingSize);
            eventValue = ExtraWhitespace.Replace(eventValue.Trim(), " ");
            eventValue = eventValue.Length > availableValueSize ? eventValue.Substring(0, availableValueSize) : eventValue;
            trackEvent.Properties.Add(defaultProperty, eventValue);
        }

        /// <summary>
        /// Each line becomes one property, split at its first colon so the value may hold more
        /// colons. Example: "time: 10:30" gives name _time_ and value 10:30.
        /// </summary>
        private void TrackFormattedEventProperties(PendoTrackEvent trackEvent, string eventValue)
        {
            foreach (var line in eventValue.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var propertySplit = line.Split(new[] { ':' }, 2);
                AddFormattedProperty(trackEvent, propertySplit[0].Trim(), propertySplit[1].Trim());
                // The total reaches exactly 500 when AddFormattedProperty had to cut a value to
                // fit, and then no later line is tried.
                if (GetCurrentPropertiesSize(trackEvent) == maxPropertySize)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Name example: "user id" becomes "_user id_" and then _user_id_. Every cleaned name
        /// starts with an underscore, so it cannot match Time, module or version. Names are cut to
        /// 32 characters before the value is sized.
        /// </summary>
        private void AddFormattedProperty(PendoTrackEvent trackEvent, string propertyName, string propertyValue)
        {
            propertyName = InvalidCharacters.Replace("_" + propertyName + "_", "_");
            propertyName = propertyName.Length > maxPropertyNameSize ? propertyName.Substring(0, maxPropertyNameSize) : propertyName;
            var currentPropertiesSize = GetCurrentPropertiesSize(trackEvent);
            var availableValueSize = maxPropertySize - (currentPropertiesSize + propertyName.Length + jsonFormattingSize);

            // No room even for an empty value, so the property is dropped.
            if (availableValueSize <= 0)
            {
                return;
            }

            propertyValue = ExtraWhitespace.Replace(propertyValue, " ");
            propertyValue = propertyValue.Length > availableValueSize ? propertyValue.Substring(0, availableValueSize) : propertyValue;

            // Indexer assignment, not Add, so a repeated name keeps its last value instead of
            // throwing.
            trackEvent.Properties[propertyName] = propertyValue;
        }

        /// <summary>
        /// Sums name length plus value length plus 6 over all properties; Time alone gives
        /// 4+8+6=18.
        /// </summary>
        private static int GetCurrentPropertiesSize(PendoTrackEvent trackEvent)
        {
            return trackEvent.Properties.Select(pair => pair.Key.Length + pair.Value.Length + jsonFormattingSize)
                .Sum();
        }

        /// <summary>
        /// Returns the entry assembly's file version, or Cannot Determine when no entry assembly
        /// location exists.
        /// </summary>
        protected virtual string GetProgramVersion()
        {
            var location = System.Reflection.Assembly.GetEntryAssembly()?.Location;
            if (location != null)
            {
                var fileVersion = FileVersionInfo.GetVersionInfo(location);

                if (fileVersion != null)
                {
                    return fileVersion.FileVersion;
                }
            }

            return "Cannot Determine";
        }

        /// <summary>
        /// Serializes the event, posts it through the inherited Client and attaches LogResult as a
        /// continuation. Debug mode also logs the built request and its body.
        /// </summary>
        protected virtual void SendTrackEvent(PendoTrackEvent trackEvent)
        {
            var isDebug = IsDebugMode();
            // App setting PendoTrackUrl points the events elsewhere (e.g. at this machine).
            var httpRequest = BuildRequest(System.Configuration.ConfigurationManager.AppSettings["PendoTrackUrl"] ?? TrackUrl, headers);

            if (isDebug)
            {
                _logger?.WriteToLog("Request successfully built");
            }
            
            var content = JsonHelper.ToJson(trackEvent);
            if (isDebug)
            {
                _logger?.WriteToLog("Request body: " + content);
            }

            httpRequest.Content = new StringContent(content, UTF8Encoding.UTF8, "application/json");

            // Not awaited; Tasks holds the continuation's task, so Stop waits until responses have
            // been logged, not just sent.
            var task =
                Client.SendAsync(httpRequest)
                      .ContinueWith(LogResult);
            task.ConfigureAwait(false);

            // task cleanup
            lock (lockObject)
            {
                // Each send also prunes finished tasks, so the list holds only posts still in
                // flight.
                Tasks.Add(task);
                ClearCompletedTask();
            }
        }
        
        /// <summary>
        /// Creates a POST to url and copies each header. A null header set, as before Start, gives
        /// a request with no custom headers.
        /// </summary>
        private static HttpRequestMessage BuildRequest(string url, IDictionary<string, string> header)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, url);
            if (header != null)
            {
                foreach (var item in header)
                {
                    message.Headers.Add(item.Key, item.Value);
                }
            }

            return message;
        }
        
        /// <summary>
        /// Runs after each post; status and body are logged only in debug mode.
        /// </summary>
        private void LogResult(Task<HttpResponseMessage> response)
        {
            if (response == null)
            {
                if (IsDebugMode())
                {
                    _logger?.WriteToLog("Response was null");
                }

                return;
            }
            
            var result = response.Result;
            
            if (result == null)
            {
                if (IsDebugMode())
                {
                    _logger?.WriteToLog("Result was null");
                }

                return;
            }

            var content = result.Content.ReadAsStringAsync().Result;

            if (IsDebugMode())
            {
                _logger?.WriteToLog($"Response[{result.StatusCode}]: {content}");
            }
        }

        /// <summary>
        /// Replaces Tasks with a new list of the unfinished tasks rather than removing in place.
        /// </summary>
        private void ClearCompletedTask()
        {
            Tasks = Tasks.Where(t => !t.IsCompleted).ToList();
        }

        /// <summary>
        /// Reads the DebugTracker value under a machine-wide registry key once per process. Only
        /// the string 1 turns debug mode on; a missing key, any other value or any exception counts
        /// as off.
        /// </summary>
        private bool IsDebugMode()
        {
            if (isDebugMode.HasValue) return isDebugMode.Value;

            try
            {
                var regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General");
                var debugTracker = regKey?.GetValue("DebugTracker")?.ToString();
                isDebugMode = debugTracker == "1";
            }
            catch
            {
                isDebugMode = false;
            }

            return isDebugMode ?? false;
        }
    }
}
