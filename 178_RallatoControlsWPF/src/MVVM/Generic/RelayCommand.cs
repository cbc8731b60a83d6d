/*
 * Adapts typed delegates to RelayCommand by casting the parameter; a null parameter reaches
 * canExecute as default(TParam), but execute casts directly.
 */
using System;

namespace Rallato.Controls.WPF.MVVM.Generic
{
    public class RelayCommand<TParam> : RelayCommand
    {
        public RelayCommand(Action<TParam> execute)
            : base(p => execute((TParam)p), null)
        {
        }

        public RelayCommand(Action<TParam> execute, Func<TParam, bool> canExecute)
            : base(p => execute((TParam)p), p => canExecute(p == null ? default(TParam) : (TParam)p))
        {
        }
    }
}
