/*
 * Base command that can always execute and does nothing on Execute. Subclasses override either
 * method and call RaiseCanExecuteChanged to notify any CanExecuteChanged handlers.
 */
using System;

namespace Rallato.Common.Commands
{
    public abstract class CommandBase
    {
        public virtual event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public virtual void Execute(object parameter)
        { }

        protected virtual void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
