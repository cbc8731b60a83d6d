/*
 * Turns each serial and user pair into a hashed session id, records the process ids using it in
 * the static UserProcessesManager table, and forwards session starts and events to a third-party
 * tracker. Start and TrackEvent start a tracker session only when the id is new to the table. A
 * five-minute timer runs CleanSessions, which drops pids of exited processes and stops sessions
 * left with none.
 */
using Rallato.Common.Tracker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.UsageTracker
{
    public class PelneroUsageTracker : ITrackerService
    {
        private IThirdPartyTracker tracker;
        private IProcessValidator processValidator;
        private IHasher hasher;
        private System.Timers.Timer timer;
        private bool trackerStarted = false;

        private global::UsageTracker.ITrackLogger logger;

        /// <summary>
        /// The tracker starts before trackerStarted is set, so the finalizer only stops a started
        /// tracker; the timer starts last, after the validator it uses exists.
        /// </summary>
        public PelneroUsageTracker()
        {
            try
            {
                // 5 * 1000 * 60 = 300000 ms; AutoReset defaults to true, so cleanup repeats.
                timer = new System.Timers.Timer(5 * 1000 * 60); // 5 minutes
                // Elapsed fires on a thread-pool thread, so cleanup can overlap calls to Start,
                // TrackEvent and Stop.
                timer.Elapsed += (sender, e) => CleanSessions();
                tracker = GetTracker();
                processValidator = GetProcessValidator();
                hasher = GetHasher();
                logger = GetLogger();
                tracker.Start();
                trackerStarted = true;
                timer.Start();
            }
            catch (Exception ex)
            {
                logger?.WriteToLog("Exception thrown in PelneroUsageTracker constructor: " + ex.Message);
                throw;
            }
        }

        ~PelneroUsageTracker()
        {
            if (trackerStarted)
                tracker.Stop();
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before any derived constructor
        /// body.
        /// </summary>
        protected virtual global::UsageTracker.ITrackLogger GetLogger()
        {
            return new WindowsEventLogger();
        }

        protected virtual IThirdPartyTracker GetTracker()
        {
            return new global::UsageTracker.PendoTracker();
        }

        protected virtual IProcessValidator GetProcessValidator()
        {
            return new ProcessValidator();
        }

        protected virtual IHasher GetHasher()
        {
            return new MHasher();
        }

        /// <summary>
        /// A blank userId falls back to the machine name. Example: serial S1 with no user on
        /// machine M hashes "S1M"; a second process with that serial only adds its pid, without
        /// another StartSession.
        /// </summary>
        public void Start(string serial, string userId, int pid)
        {
            if (string.IsNullOrWhiteSpace(userId))
            {
                userId = Environment.MachineName;
            }
            var sessionId = hasher.ComputeHash(serial + userId);
            var returnValue = UserProcessesManager.AddProcId(sessionId, pid);

            if (returnValue == UserProcessesManager.AddProcIdReturnValue.SessionAdded)
            {
                tracker.StartSession(serial, sessionId);
            }
        }

        /// <summary>
        /// Registers the pid as Start does, so an event from an unseen session starts it first;
        /// GetHashedValue only turns null into an empty string.
        /// </summary>
        public void TrackEvent(string serial, string eventCategory, string eventName, string eventValue, string userId, int pid)
        {
            var hashedValue = GetHashedValue(eventValue);
            var sessionId = hasher.ComputeHash(serial + (string.IsNullOrWhiteSpace(userId) ? Environment.MachineName : userId));
            var returnValue = UserProcessesManager.AddProcId(sessionId, pid);
            if (returnValue == UserProcessesManager.AddProcIdReturnValue.SessionAdded)
            {
                tracker.StartSession(serial, sessionId);
            }
            tracker.TrackEvent(eventCategory, eventName, hashedValue, sessionId);
        }

        private string GetHashedValue(string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Stops the tracker session of each id CleanList removed.
        /// </summary>
        protected void CleanSessions()
        {
            foreach (var id in UserProcessesManager.CleanList(processValidator))
            {
                tracker.StopSession(id);
            }
        }

        /// <summary>
        /// Drops the whole session whatever pids it holds; the user fallback matches Start so the
        /// same id results.
        /// </summary>
        public void Stop(string userId, string serial)
        {
            var sessionId = hasher.ComputeHash(serial + (string.IsNullOrWhiteSpace(userId) ? Environment.MachineName : userId));
            tracker.StopSession(sessionId);
            UserProcessesManager.Remove(sessionId);
        }

        public bool IsAlive()
        {
            return true;
        }
    }

    internal class ProcessValidator : IProcessValidator
    {
        public bool ProcessExists(int pid)
        {
            // && reads HasExited only for the process whose Id matches.
            return System.Diagnostics.Process.GetProcesses().Any(proc => proc.Id == pid && !proc.HasExited);
        }
    }

    /// <summary>
    /// Hex SHA-256 through Chilkat; it gives different text than MHasher's Base64 for the same
    /// input, hence different session ids.
    /// </summary>
    internal class ChilkatHasher : IHasher
    {
        internal ChilkatHasher()
        {
        }

        public string ComputeHash(string value)
        {
            var crypt = new Chilkat.Crypt2 { HashAlgorithm = "sha256", EncodingMode = "Hex" };
            return crypt.HashStringENC(value);
        }
    }

    /// <summary>
    /// Base64 of a SHA-256 digest over UTF-8 bytes: 32 bytes encode to a 44-character session id.
    /// </summary>
    internal class MHasher : IHasher
    {
        private readonly System.Security.Cryptography.SHA256Managed hasher;

        internal MHasher()
        {
            hasher = new System.Security.Cryptography.SHA256Managed();
        }

        public string ComputeHash(string value)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(hasher.ComputeHash(bytes));
        }
    }

    /// <summary>
    /// Process-wide map from session id to its pids; writers take codeLock, and GetProcIdList
    /// returns the stored list itself, so changing it changes the table.
    /// </summary>
    public static class UserProcessesManager
    {
        private static Dictionary<string, List<int>> UserProcesses = new Dictionary<string, List<int>>();

        private static readonly Object codeLock = new Object();

        public static void Clear()
        {
            lock (codeLock)
            {
                UserProcesses.Clear();
            }
        }

        public static List<string> GetSessionIds()
        {
            return UserProcesses.Keys.ToList();
        }

        public static bool ContainsSessionId(string sessionId)
        {
            return UserProcesses.ContainsKey(sessionId);
        }

        public enum AddProcIdReturnValue
        {
            ProcIdAdded,
            SessionAdded,
            NothingAdded
        }

        /// <summary>
        /// SessionAdded for a new id, ProcIdAdded for a new pid in a known session, NothingAdded
        /// for a repeat; callers start a tracker session only on SessionAdded.
        /// </summary>
        public static AddProcIdReturnValue AddProcId(string sessionId, int procId)
        {
            AddProcIdReturnValue returnValue = AddProcIdReturnValue.NothingAdded;
            lock (codeLock)
            {
                if (UserProcesses.ContainsKey(sessionId))
                {
                    if (!UserProcesses[sessionId].Contains(procId))
                    {
                        UserProcesses[sessionId].Add(procId);
                        returnValue = AddProcIdReturnValue.ProcIdAdded;
                    }
                }
                else
                {
                    UserProcesses.Add(sessionId, new List<int> { procId });
                    returnValue = AddProcIdReturnValue.SessionAdded;
                }
            }
            return returnValue;
        }

        public static bool Contains(string sessionId, int procId)
        {
            return UserProcesses.ContainsKey(sessionId) && UserProcesses[sessionId].Contains(procId);
        }

        public static List<int> GetProcIdList(string sessionId)
        {
            if (UserProcesses.ContainsKey(sessionId))
            {
                return UserProcesses[sessionId];
            }
            else
            {
                return new List<int>();
            }
        }

        /// <summary>
        /// An unknown session id is ignored rather than added.
        /// </summary>
        public static void SetProcIdList(string sessionId, List<int> procIdList)
        {
            lock (codeLock)
            {
                if (UserProcesses.ContainsKey(sessionId))
                {
                    UserProcesses[sessionId] = procIdList;
                }
            }
        }

        public static void Remove(string sessionId)
        {
            lock (codeLock)
            {
                if (UserProcesses.ContainsKey(sessionId))
                {
                    UserProcesses.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// Keeps pids the validator reports running and removes sessions left empty, returning
        /// their ids. Example: pids [10, 20] with only 20 alive become [20]; after 20 exits the
        /// next pass removes the session. Keys are copied first so entries can change during the
        /// loop.
        /// </summary>
        public static List<string> CleanList(IProcessValidator validator)
        {
            var clearedSessions = new List<string>();
            lock (codeLock)
            {
                foreach (var key in UserProcesses.Keys.ToList())
                {
                    List<int> ids = UserProcesses[key].Where(pid => validator.ProcessExists(pid)).ToList();
                    if (ids.Count() > 0)
                    {
                        UserProcesses[key] = ids;
                    }
                    else
                    {
                        clearedSessions.Add(key);
                        UserProcesses.Remove(key);
                    }
                }
            }
            return clearedSessions;
        }
    }

    /// <summary>
    /// The source is created in the constructor outside any catch, so failures there reach whoever
    /// creates the logger; creating an event source needs administrative rights.
    /// </summary>
    public class WindowsEventLogger : global::UsageTracker.ITrackLogger
    {
        private System.Diagnostics.EventLog evlog;
        private string EventLog_SourceStr = "RallatoClientService";
        private string EventLog_LogFile = "RallatoClSvcLog";

        public WindowsEventLogger()
        {
            if(!System.Diagnostics.EventLog.SourceExists(EventLog_SourceStr) )
                System.Diagnostics.EventLog.CreateEventSource(EventLog_SourceStr, EventLog_LogFile);

            evlog = new System.Diagnostics.EventLog(EventLog_LogFile, ".", EventLog_SourceStr );
        }

        /// <summary>
        /// A failed write becomes a console line, so logging never throws to callers.
        /// </summary>
        public void WriteToLog(string message)
        {
            try
            {
                evlog.WriteEntry(message);
            }
            catch (Exception)
            {
                Console.WriteLine("Failed to write log entry");
            }
        }
    }
}
