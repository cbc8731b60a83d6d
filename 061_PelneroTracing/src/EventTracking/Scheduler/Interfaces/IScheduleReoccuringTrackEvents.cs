/*
 * Registers job actions with FluentScheduler, each paired with an action that configures its
 * Schedule, and starts or stops them.
 */
using FluentScheduler;
using System;
using System.Collections.Generic;

namespace Pelnero.Tracing.EventTracking.Scheduler.Interfaces
{
    public interface IScheduleReoccuringTrackEvents
    {
        void ScheduleEventTrackerJobs(Dictionary<Action, Action<Schedule>> jobSchedules);
        void Start();
        void Stop();
    }
}
