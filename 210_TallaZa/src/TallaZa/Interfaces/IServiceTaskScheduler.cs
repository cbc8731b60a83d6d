/*
 * Declares a disposable scheduler that is initialized, paused, resumed and closed, and that
 * records its last run date.
 */
using System;

namespace TallaZa.Interfaces
{
    public interface IServiceTaskScheduler : IDisposable
    {
        void InitScheduler();
        void PauseScheduler();
        void ResumeScheduler();
        void Close();
        void WriteLastScheduleRunDate(DateTime lastRunDate);
    }
}
