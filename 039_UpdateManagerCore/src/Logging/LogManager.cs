/*
 * Callers queue strings through Log, which also starts a low-priority background thread. That
 * thread drains the queue into the writer registered first, and stops itself once the queue has
 * stayed empty for several passes. The queue, the _closing flag and the lock are shared by callers
 * and workers. Only the first Register call after start or after Dispose takes effect.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using UpdateManager.Core.Logging.Writers;

namespace UpdateManager.Core.Logging
{
    /// <summary>
    /// Messages are queued and written by a background thread to a single default writer. Before
    /// Register is called, GetCurrentLogger returns null and dequeued messages are not written.
    /// </summary>
    public sealed class LogManager : IDisposable
    {
        /// <summary>
        /// Stopping happens on the sixth consecutive empty pass, because the check is greater-than.
        /// </summary>
        private const int SuspendCounterConst = 5;
        private static LogManager _inst;
        private readonly object _lock = new object();
        private readonly ConcurrentDictionary<string, ILogWriter> _containers = new ConcurrentDictionary<string, ILogWriter>();
        private readonly ConcurrentQueue<string> _concurrentLogQueue;
        /// <summary>
        /// Shared by every worker thread, so setting it true ends all of them; volatile lets each
        /// loop see writes made from other threads.
        /// </summary>
        private volatile bool _closing;
        private string _defaultLogger;
        
        public LogManager()
        {
            _concurrentLogQueue = new ConcurrentQueue<string>();
        }

        public static LogManager Inst => _inst ?? (_inst = new LogManager());
        
        private bool TraceEnabled { get; set; }
        public void Dispose()
        {
            // After this, Log still queues messages and starts workers, but the messages are
            // dropped because no writer matches _defaultLogger until Register runs again.
            _closing = true;
            foreach (var loger in _containers.Values)
            {
                loger.Dispose();
            }
            _containers.Clear();
        }

        private void StartLogsProcess()
        {
            _closing = false;
            new Thread(TryProcessLogs) { IsBackground = true, Priority = ThreadPriority.Lowest, Name = "ProcessLogs" }.Start();
        }

        public static void Initialize(ILogWriter entity, bool traceEnabled)
        {
            Inst.Register(entity, traceEnabled);
        }

        /// <summary>
        /// Only the first writer is kept; later calls and their traceEnabled values are ignored
        /// until Dispose empties the dictionary.
        /// </summary>
        public void Register(ILogWriter entity, bool traceEnabled)
        {
            if (_containers.IsEmpty)
            {
                Add(entity);
                _defaultLogger = entity.Name;
                TraceEnabled = traceEnabled;
            }
        }              

        private void TryProcessLogs()
        {
            var suspendCounter = 0;
            while (!_closing)
            {
                while (!_concurrentLogQueue.IsEmpty && !_closing)
                {
                    var logService = GetCurrentLogger();
                    if (_concurrentLogQueue.TryDequeue(out var msg))
                    {
                        try
                        {
                            // A throwing writer loses that message but does not end the worker.
                            logService?.WriteLog(msg);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }            
                    suspendCounter = 0;
                }
                suspendCounter++;
                SuspendMessagesProcess(suspendCounter);
            }
        }

        private void SuspendMessagesProcess(int suspendCounter)
        {
            if (suspendCounter > SuspendCounterConst)
            {
                // This takes the same lock as Log, so no message can be queued between this empty
                // check and setting _closing without a new worker starting after it.
                lock (_lock)
                {
                    if (_concurrentLogQueue.IsEmpty)
                        _closing = true;
                }
            }
        }

        public void Log(string value, bool isTrace)
        {
            if (TraceEnabled || !isTrace)
            {
                lock (_lock)
                {
                    _concurrentLogQueue.Enqueue(value);
                    // Each accepted message starts another worker thread.
                    StartLogsProcess();
                }
            }
        }

        private void Add(ILogWriter entity)
        {
            // Names are stored and looked up upper-cased, so writer names match
            // case-insensitively.
            var name = entity.Name.ToUpperInvariant();
            _containers[name] = entity;
        }

        private ILogWriter GetCurrentLogger()
        {
            var defaultLogger = _defaultLogger;
            if (defaultLogger == null)
                return null;
            _containers.TryGetValue(defaultLogger.ToUpperInvariant(), out var logger);
            return logger;
        }
    }
}
