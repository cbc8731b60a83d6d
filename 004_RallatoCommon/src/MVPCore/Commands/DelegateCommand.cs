/*
 * Adapts the shared delegate-based command base to the MVP `ICommand` interface. The constructors
 * turn methods, actions or another command into the base's CanExecute and Execute delegates.
 * Action-only forms are always executable.
 */
using System;
using Rallato.Common.Commands;

namespace Rallato.Common.MVPCore.Commands
{
    public class DelegateCommand : DelegateCommandBase, ICommand
    {
        #region Constructors
        /// <summary>
        /// Method groups bound to `command` forward every call to that instance, so the new command
        /// follows the wrapped one's current state.
        /// </summary>
        public DelegateCommand(ICommand command)
            : this(command.CanExecute, command.Execute)
        {
            // Constructs a DelegateCommand from an ICommand.
        }

        public DelegateCommand(Predicate<object> canExecute, Action<object> execute) : base(canExecute, execute)
        {

        }

        public DelegateCommand(Func<bool> canExecute, Action execute) : base(canExecute, execute)
        {

        }

        public DelegateCommand(Action<object> execute) : base((o) => true, execute)
        {

        }

        public DelegateCommand(Action execute) : base(() => true, execute)
        {

        }
        #endregion

        #region Methods
        #region Interface Implementations
        /// <summary>
        /// Satisfies `ICommand`'s `RaiseCanExecuteChanged` by forwarding to the base class
        /// implementation.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
        }
        #endregion
        #endregion
    }
}
