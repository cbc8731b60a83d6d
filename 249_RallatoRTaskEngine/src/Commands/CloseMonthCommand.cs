/*
 * Runs the view model's CloseMonth as a WPF command that is enabled only while IsInvalid is false;
 * enablement is re-checked each time CommandManager raises RequerySuggested.
 */
using Rallato.RTask.Engine.ViewModels;
using System;
using System.Windows.Input;

namespace Rallato.RTask.Engine.Commands
{
	public class CloseMonthCommand : ICommand
	{
		IMonthEndVM viewModel;
        public CloseMonthCommand(IMonthEndVM vm)
        {
            viewModel = vm;
        }
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => !viewModel.IsInvalid;

        public void Execute(object parameter) => viewModel.CloseMonth();
    }
}
