/*
 * Runs a delegate and turns any exception into an error log line that carries only errorMessage,
 * under parent's type name. The exception itself is not logged, and a null parent logs nothing.
 * CanExecuteSafe returns false on failure.
 */
using System;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Utils
{
    public static class SafeActionExt
    {
        public static void ExecuteSafe(this object parent, Action action, string errorMessage)
        {
            try
            {
                action();
            }
            catch
            {
                parent.ErrorLog(errorMessage); 
            }
        }

        public static bool CanExecuteSafe(this object parent, Func<bool> func, string errorMessage)
        {
            try
            {
                return func();
            }
            catch
            {
                parent.ErrorLog(errorMessage);
            }

            return false;
        }
    }
}
