/*
 * Wraps a parameterless action, with an optional condition, as a WPF command; the command
 * parameter is ignored in both Execute and CanExecute. Without a condition the command is always
 * executable.
 */
using System;
using System.Windows.Input;

namespace CalnoVan.BaseClasses
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers join CommandManager.RequerySuggested only when a condition exists, so
                // WPF re-evaluates CanExecute as input changes; without one, the answer never
                // changes.
                if (_canExecute != null)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                if (_canExecute != null)
                    CommandManager.RequerySuggested -= value;
            }
        }

        public void Execute(object parameter)
        {
            _execute();
        }
        public bool CanExecute(object parameter)
        {
            return (_canExecute == null) || _canExecute();
        }
    }
}
