using System.Windows.Forms;

namespace Rallato.Common.RecurringTasks
{
    public interface IRecurringTaskManagerRunNow : IRecurringTaskManager
    {
        /// <summary>
        /// Runs immediately with the same arguments as ProcessTask; GUID identifies the task.
        /// </summary>
        bool ProcessTaskNow(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback);

        /// <summary>
        /// HACK - correlation id users GUID or Unique Name
        /// </summary>
        string GUID { get; }
    }
}
