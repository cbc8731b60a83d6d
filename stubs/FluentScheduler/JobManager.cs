// Stand-in for FluentScheduler's JobManager: holds the added jobs and, once initialized (or started), runs each at its
// schedule's times on a timer thread; StopAndBlock waits for running jobs.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace FluentScheduler
{
    public static class JobManager
    {
        private static readonly object sync = new object();
        private static readonly List<Tuple<Schedule, DateTime?>> jobs = new List<Tuple<Schedule, DateTime?>>();
        private static readonly List<Task> running = new List<Task>();
        private static Timer timer;

        /// <summary>Drops earlier jobs and starts the manager, as the library's Initialize does: jobs added later run at their times.</summary>
        public static void Initialize()
        {
            lock (sync)
            {
                jobs.Clear();
            }
            Start();
        }

        public static void AddJob(Action job, Action<Schedule> schedule)
        {
            var s = new Schedule(job);
            schedule(s);
            lock (sync)
            {
                jobs.Add(Tuple.Create(s, s.RunOnce ? DateTime.Now : s.NextRun(DateTime.Now)));
            }
        }

        public static void Start()
        {
            lock (sync)
            {
                timer = timer ?? new Timer(_ => RunDue(), null, 0, 1000);
            }
        }

        public static void StopAndBlock()
        {
            Task[] waitFor;
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
                waitFor = running.ToArray();
            }
            Task.WaitAll(waitFor);
        }

        private static void RunDue()
        {
            lock (sync)
            {
                var now = DateTime.Now;
                for (int i = 0; i < jobs.Count; i++)
                {
                    var s = jobs[i].Item1;
                    var due = jobs[i].Item2;
                    if (due == null || due > now) continue;
                    jobs[i] = Tuple.Create(s, s.RunOnce ? (DateTime?)null : s.NextRun(now));
                    running.Add(Task.Run(s.Job));
                }
                running.RemoveAll(t => t.IsCompleted);
            }
        }
    }
}
