/*
 * Provides the fixed text and two commands for the failed-task notification: one opens the error
 * log form and the other launches the recurring task manager module. Both commands are constructed
 * with this view model, which exposes ViewLog and OpenTaskScheduler for them.
 */
using Rallato.RTask.Engine.Commands;
using Rallato.RTask.Engine.Forms;
using Rallato.Shared.Nondb;
using System.Windows.Input;

namespace Rallato.RTask.Engine.ViewModels
{
    public class ToastMessageVM : IToastVM
    {
        public string MessageText
        {
            // A verbatim string, so its line breaks and the indentation on the blank line are part
            // of the displayed text.
            get { return @"One or more tasks have failed.
            
Click on the View Log button below to check
the status of the tasks. We recommend
closing all modules and trying again."; }
        }
        public ICommand ViewLogCommand { get; private set; }
        public ICommand OpenTaskSchedulerCommand { get; private set; }

        public ToastMessageVM()
        {
            ViewLogCommand = new ViewLogCommand(this);
            OpenTaskSchedulerCommand = new OpenTaskSchedulerCommand(this);
        }

        public void ViewLog()
        {
            ErrorLogForm.Launch();
        }

        public void OpenTaskScheduler()
        {
            // Opens the recurring task manager module with an empty argument string.
            RallatoLauncherFuncs.LaunchPelneroApp(Common.EPelneroModule.RecurringTaskManager, string.Empty);
        }
    }
}
