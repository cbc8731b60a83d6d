/*
 * Backs a two-button dialog whose commands both end the process at once with exit code 0. Delete
 * first sets the postpone-date option to false through the option provider, and Close does nothing
 * else.
 */
using System;
using System.Windows.Input;
using Rallato.Common;
using Rallato.Controls.WPF.MVVM;

namespace ReportManager.PAImportUtility.ViewModels
{
    public class DeleteViewModel : BaseViewModel
    {
        private readonly IOptionsProviderService _optionsProvider;

        public DeleteViewModel(IOptionsProviderService optionsProvider)
        {
            _optionsProvider = optionsProvider;
            DeleteCommand = new RelayCommand(Delete);
            CloseCommand = new RelayCommand(Close);
        }

        #region Binding properties

        private ICommand _deleteCommand;

        public ICommand DeleteCommand
        {
            get { return _deleteCommand; }
            set { this.SetValue(ref _deleteCommand, value); }
        }

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            set { this.SetValue(ref _closeCommand, value); }
        }

        #endregion Binding properties

        #region Commands

        private void Close()
        {
            Environment.Exit(0);
        }

        private void Delete()
        {
            // The option is written before the exit because Environment.Exit ends the process
            // immediately, so nothing after it runs.
            _optionsProvider.SetOptionValue(OptionKey.PAImportPostponeDate, false);
            Environment.Exit(0);
        }

        #endregion Commands
    }
}
