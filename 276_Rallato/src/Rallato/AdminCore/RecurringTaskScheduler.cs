/*
 * Lets callers read and change the daily start time of the recurring task runner, storing it in
 * the LocalMachine registry hive and relying on TaskRunnerSingleton to act on it.
 */
using System;
using Rallato.AdminCore.Interface;

namespace Rallato.AdminCore
{
    public class RecurringTaskScheduler : IRecurringTaskScheduler
    {
        #region IRecurringTaskScheduler Members

        public TimeSpan? GetCurrentTaskEngineRunTime()
        {
            return TaskRunnerSingleton.GetCurrentTaskEngineRunTime();
        }

        public bool ScheduleTaskEngineRun(TimeSpan TimeOfDay)
        {
            try
            {
                // Stored as whole minutes after midnight, so 02:30:45 becomes 150; the runner
                // rereads this value on every tick, and InitRunner does nothing after its first
                // successful call.
                RallatoRegistry.WriteAppSettings("General", "TaskStartTime", (int)TimeOfDay.TotalMinutes, true);
                TaskRunnerSingleton.InitRunner();
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Recurring Task Scheduler : " + e.Message);
                return false;
            }

            return true;
        }

        public bool UnscheduleTaskEngineRun()
        {
            try
            {
                RallatoRegistry.WriteAppSettings("General", "TaskStartTime", TaskRunnerSingleton.TASK_RUN_OFF, true);
                TaskRunnerSingleton.InitRunner();
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("ScheduleBackup: " + ex.Message);
                return false;
            }

            return true;
        }

        #endregion
    }
}
