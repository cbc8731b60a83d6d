/*
 * Declares reading and saving the date a recurring toast was last shown, and a task-failure flag.
 */
using System;
namespace Rallato.RTask.Engine.Data
{
    public interface IRecurringToastBroker
    {
        DateTime GetLastShownDate();
        void SetLastShownDate(DateTime date);
        bool IsTaskFailureDetected { get; }
    }
}
