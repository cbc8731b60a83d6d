/*
 * Hidden task that runs with a log callback and a liveness callback.
 */
namespace Rallato.Common.RecurringTasks
{
    public interface IHiddenTaskManager
    {
        bool ProcessTask(AddLogData addLogEntryCallback, LifePulse stillAliveCallback);
    }
}
