using System;
using System.Windows.Input;
using Brivino.Gui.Mvvm;

namespace Rallato.Common.Mvvm
{
    /// <summary>
    /// Makes WPF commands from delegates: a command can run while its check (if any) allows it, and
    /// WPF asks the check again whenever its CommandManager suggests a requery.
    /// </summary>
    public class CommandFactoryWpf : ICommandFactory
    {
        public ICommand Make(Action execute)
        {
            return new Command(o => execute(), null);
        }

        public ICommand Make(Action execute, Func<bool> canExecute)
        {
            return new Command(o => execute(), o => canExecute());
        }

        public ICommand Make<T>(Action<T> execute)
        {
            return new Command(o => execute((T)o), null);
        }

        public ICommand Make<T>(Action<T> execute, Func<T, bool> canExecute)
        {
            return new Command(o => execute((T)o), o => canExecute((T)o));
        }

        private sealed class Command : ICommand
        {
            private readonly Action<object> execute;
            private readonly Func<object, bool> canExecute;

            public Command(Action<object> execute, Func<object, bool> canExecute)
            {
                this.execute = execute;
                this.canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { if (canExecute != null) CommandManager.RequerySuggested += value; }
                remove { if (canExecute != null) CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return canExecute == null || canExecute(parameter);
            }

            public void Execute(object parameter)
            {
                execute(parameter);
            }
        }
    }
}
