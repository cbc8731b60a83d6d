/*
 * Implements ICommand by wrapping an execute delegate and an optional canExecute predicate;
 * parameterless overloads discard the command parameter.
 */
using System;
using System.Windows.Input;

namespace Rallato.Controls.WPF.MVVM
{
    public class RelayCommand : ICommand
    {
        #region Constructors

        public RelayCommand(Action execute)
            : this(_ => execute(), null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
            : this(_ => execute(), _ => canExecute())
        {
        }

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Only execute is required; a null canExecute means the command can always run.
        /// </summary>
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// Handlers join CommandManager.RequerySuggested only when a predicate exists, so WPF
        /// re-queries CanExecute after input or InvalidateRequerySuggested; without one the event
        /// never fires, since the answer cannot change.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate yields true.
            return _canExecute?.Invoke(parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion // ICommand Members

        #region Fields

        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        #endregion // Fields
    }
}
