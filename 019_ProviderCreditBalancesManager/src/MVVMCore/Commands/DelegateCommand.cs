namespace ProviderCreditBalancesManager.MVVMCore.Commands {
    using Rallato.Common.Commands;
    using System;
    using System.Linq;
    using System.Windows.Input;

    /// <summary>
    /// Command wrapper, based on more generic class from .NET 4.5 Prism framework
    /// This class enables WPF command pattern to be used in implementing MVVM pattern
    /// </summary>
    public class DelegateCommand : DelegateCommandBase, ICommand {

        /// <summary>
        /// Creates a new <see cref="DelegateCommand"/> instance by wrapping an existing command object.
        /// </summary>
        /// <param name="command">The command to wrap.</param>
        public DelegateCommand(ICommand command)
            : this(command.CanExecute, command.Execute) {
        }

        /// <summary>
        /// <see cref="DelegateCommand"/> main constructor
        /// </summary>
        /// <param name="canExecute">Can execute delegate</param>
        /// <param name="execute">Execute delegate</param>
        public DelegateCommand(Predicate<object> canExecute, Action<object> execute)
            : base(canExecute, execute) {
        }

        /// <summary>
        /// Alternative <see cref="DelegateCommand"/> constructor
        /// </summary>
        /// <param name="canExecute">Can execute delegate</param>
        /// <param name="execute">Execute delegate</param>
        public DelegateCommand(Func<bool> canExecute, Action execute)
            : base(canExecute, execute) {
        }

        /// <summary>
        /// Alternative <see cref="DelegateCommand"/> constructor
        /// </summary>
        /// <param name="execute">Execute delegate</param>
        public DelegateCommand(Action<object> execute)
            : base(o => true, execute) {
        }

        /// <summary>
        /// Alternative <see cref="DelegateCommand"/> constructor
        /// </summary>
        /// <param name="execute">Execute delegate</param>
        public DelegateCommand(Action execute)
            : base(() => true, execute) {
        }

        /// <summary>
        /// Event that causes command to auto-requery to check CanExecute condition
        /// </summary>
        public override event EventHandler CanExecuteChanged {
            // Handlers go to the static CommandManager.RequerySuggested, which WPF raises on focus
            // and input changes, so CanExecute is re-polled without explicit calls.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Helper method to call RaiseCanExecuteChanged
        /// </summary>
        protected override void RaiseCanExecuteChanged() {
            // This re-queries every command in the application, not only this one, because all of
            // them share RequerySuggested.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
