/*
 * Registers scheduled jobs with FluentScheduler's static JobManager, and starts or stops it.
 * Because JobManager is static, the registered jobs and the running scheduler are shared by the
 * whole process.
 */
using System;
using System.Collections.Generic;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using FluentScheduler;

namespace Pelnero.Tracing.EventTracking
{
    public class ScheduleReoccuringTrackEvents : IScheduleReoccuringTrackEvents
    {
        /// <summary>
        /// Each key is a job's action and its value configures that job's schedule. Keys are
        /// delegates, so the same delegate instance cannot appear twice in one call.
        /// </summary>
        public void ScheduleEventTrackerJobs(Dictionary<Action, Action<Schedule>> jobSchedules)
        {
            JobManager.Initialize();
            foreach (var jobSchedule in jobSchedules)
            {
                JobManager.AddJob(jobSchedule.Key, jobSchedule.Value);
            }
        }

        public void Start()
        {
            JobManager.Start();
        }

        public void Stop()
        {
            // Stops the scheduler and blocks until jobs already running have finished.
            JobManager.StopAndBlock();
        }
    }
}
