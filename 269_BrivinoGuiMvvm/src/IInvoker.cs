/*
 * Runs a given action; BaseViewModel sends its property-change raises through it.
 */
using System;

namespace Brivino.Gui.Mvvm
{
    public interface IInvoker
    {
        void ExecuteOrInvoke( Action method );
    }
}
