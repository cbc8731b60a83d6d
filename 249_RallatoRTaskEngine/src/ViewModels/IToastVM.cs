/*
 * Declares a toast's message text, plus commands and matching methods for viewing a log and
 * opening the task scheduler.
 */
using System.Windows.Input;
namespace Rallato.RTask.Engine.ViewModels
{
    public interface IToastVM
    {
        string MessageText { get; }
        ICommand ViewLogCommand { get; }
        ICommand OpenTaskSchedulerCommand { get; }

        void ViewLog();
        void OpenTaskScheduler();
    }
}
