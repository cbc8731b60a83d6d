/*
 * Always-enabled WPF command that calls ViewLog on the toast view model it was given;
 * CanExecuteChanged subscriptions go to CommandManager.RequerySuggested.
 */
using Rallato.RTask.Engine.ViewModels;
using System;
using System.Windows.Input;

namespace Rallato.RTask.Engine.Commands {
    public class ViewLogCommand : ICommand {
        private IToastVM ViewModel;

        public ViewLogCommand(IToastVM vm) {
            ViewModel = vm;
        }
        public event EventHandler CanExecuteChanged {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => ViewModel.ViewLog();
    }
}
