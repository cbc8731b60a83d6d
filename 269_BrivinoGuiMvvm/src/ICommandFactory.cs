/*
 * Builds ICommand objects from an execute action, with an optional can-execute check, untyped or
 * with a typed argument.
 */
using System;
using System.Windows.Input;

namespace Brivino.Gui.Mvvm
{
    public interface ICommandFactory
    {
        ICommand Make( Action execute );
        ICommand Make( Action execute, Func<bool> canExecute );
        ICommand Make<T>( Action<T> execute );
        ICommand Make<T>( Action<T> execute, Func<T, bool> canExecute );
    }
}
