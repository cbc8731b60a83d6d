using System;

namespace Rallato.Common.MVPCore.Commands
{
	/// <summary>
	/// Command that a CommandBinding ties to a control; RaiseCanExecuteChanged lets the
	/// CommandManager refresh every bound control.
	/// </summary>
	public interface ICommand
	{
		event EventHandler CanExecuteChanged;
		bool CanExecute(object parameter);
		void Execute(object parameter);
		void RaiseCanExecuteChanged();
	}
}
