/*
 * Wraps either a pair of delegates that take a parameter or a parameterless pair as a command.
 * Each constructor fills one pair and leaves the other null, and every method consults both pairs.
 */
using System;

namespace Rallato.Common.Commands
{
    public abstract class DelegateCommandBase : CommandBase
    {
        readonly Predicate<object> _canExecute;
        readonly Action<object> _execute;

        readonly Func<bool> _canExecuteNoParam;
        readonly Action _executeNoParam;

        public DelegateCommandBase(Predicate<object> canExecute, Action<object> execute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        public DelegateCommandBase(Func<bool> canExecute, Action execute)
        {
            _canExecuteNoParam = canExecute;
            _executeNoParam = execute;
        }

        /// <summary>
        /// Without a condition the command can always run, because the o =&gt; true predicate makes
        /// CanExecute return true.
        /// </summary>
        public DelegateCommandBase(Action<object> execute)
            : this(o => true, execute)
        { }

        public DelegateCommandBase(Action execute)
            : this(() => true, execute)
        { }

        public override bool CanExecute(object parameter)
        {
            // An unset pair counts as false, so the result is the filled pair's answer. A null
            // condition passed to a constructor makes CanExecute return false.
            return (_canExecute?.Invoke(parameter) ?? false) ||
                   (_canExecuteNoParam?.Invoke() ?? false);
        }

        public override void Execute(object parameter)
        {
            _execute?.Invoke(parameter);
            _executeNoParam?.Invoke();
        }

         public virtual bool CanExecute()
        {
            // The parameterless forms pass null to a delegate that takes a parameter, so that
            // predicate and action must accept null.
            return (_canExecuteNoParam?.Invoke() ?? false) ||
                   (_canExecute?.Invoke(null) ?? false);
        }

        public virtual void Execute()
        {
            _executeNoParam?.Invoke();
            _execute?.Invoke(null);
        }
    }
}
