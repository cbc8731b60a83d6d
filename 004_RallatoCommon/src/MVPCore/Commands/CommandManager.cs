/*
 * Owns a list of command bindings, creating or registering them and disposing each one as it is
 * removed or when the manager itself is disposed. The static `Invoke` is the single path by which
 * bindings run commands, checking CanExecute first. `InvalidateCanExecute` asks every bound
 * command to raise CanExecuteChanged, and each binding then re-syncs its control's enabled
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.Common.MVPCore.Commands
{
    public class CommandManager : IEnumerable<CommandBinding>, IDisposable
    {
        #region Fields
        private readonly List<CommandBinding> _commandBindings;

        private bool _isDisposed;
        #endregion

        #region Constructors
        public CommandManager()
        {
            _commandBindings = new List<CommandBinding>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null command is ignored. Execute runs only when CanExecute returns true for the same
        /// parameter value.
        /// </summary>
        public static void Invoke(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        public static void Invoke(ICommand command)
        {
            Invoke(command, null);
        }

        public void RegisterCommandBinding(CommandBinding newBinding)
        {
            // Duplicates are matched by reference on both command and control. A rejected binding
            // is neither added nor disposed, so its handlers stay attached and the caller still
            // owns it.
            if (_commandBindings.Any(cb => cb.Command == newBinding.Command && cb.Control == newBinding.Control))
            {
                return;
            }
            _commandBindings.Add(newBinding);
        }

        public void CreateCommandBinding(object control, ICommand command)
        {
            CreateCommandBinding(control, command, () => null);
        }

        public void CreateCommandBinding(object control, ICommand command, Func<object> parameterGetter)
        {
            CreateCommandBinding(control, null, null, command, parameterGetter);
        }

        public void CreateCommandBinding(object control, string executeEventName, ICommand command)
        {
            CreateCommandBinding(control, executeEventName, null, command, () => null);
        }

        public void CreateCommandBinding(object control, string executeEventName, string enabledPropertyName, ICommand command)
        {
            CreateCommandBinding(control, executeEventName, enabledPropertyName, command, () => null);
        }

        public void CreateCommandBinding(object control, string executeEventName, ICommand command, Func<object> parameterGetter)
        {
            CreateCommandBinding(control, executeEventName, null, command, parameterGetter);
        }

        public void CreateCommandBinding(object control, string executeEventName, string enablePropertyName, ICommand command, Func<object> parameterGetter)
        {
            // Unlike `RegisterCommandBinding`, this adds without a duplicate check. The binding's
            // constructor hooks its handlers before it is stored.
            _commandBindings.Add(new CommandBinding(control, executeEventName, enablePropertyName, command, parameterGetter));
        }

        public void RemoveCommandBinding(CommandBinding binding)
        {
            // Only bindings held in the list are disposed; any other binding passed in is left
            // untouched.
            if (_commandBindings.Contains(binding))
            {
                binding.Dispose();
                _commandBindings.Remove(binding);
            }
        }

        public void RemoveCommandBindingsFor(ICommand command)
        {
            // `ToList` takes a snapshot so items can be removed from `_commandBindings` inside the
            // loop.
            foreach (CommandBinding commandBinding in _commandBindings.Where(cb => cb.Command == command).ToList())
            {
                commandBinding.Dispose();
                _commandBindings.Remove(commandBinding);
            }
        }

        public void InvalidateCanExecute()
        {
            // Raises once per binding, not once per command. For example, one command bound to two
            // controls is raised twice, and each raise re-syncs both controls.
            _commandBindings.ForEach(cb => cb.Command.RaiseCanExecuteChanged());
        }

        #region Interface Implementations
        public IEnumerator<CommandBinding> GetEnumerator()
        {
            return _commandBindings.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        protected virtual void Dispose(bool disposing)
        {

            if (!_isDisposed)
            {
                if (disposing)
                {
                    // The bindings are disposed but the list is not cleared, so enumerating the
                    // manager afterwards still yields them.
                    _commandBindings.ForEach(cb => cb.Dispose());
                }

                _isDisposed = true;
            }
        }
        #endregion
    }
}
