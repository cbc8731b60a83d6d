using System;
using System.Windows.Input;

namespace ChangeFees
{
    /// <summary>
    /// The password window's OK: hands the password box to the view model, which verifies the
    /// password and closes the window when it is right.
    /// </summary>
    public class VerifyProvincialPasswordCommand : ICommand
    {
        private readonly IProvincialPswdVM viewModel;

        public VerifyProvincialPasswordCommand(IProvincialPswdVM viewModel)
        {
            this.viewModel = viewModel;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            viewModel.VerifyPassword(parameter);
        }
    }
}
