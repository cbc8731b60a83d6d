/*
 * Extension methods that run delegates on a WPF dispatcher chosen from the receiver: a Window's or
 * UserControl's own dispatcher, or otherwise the application's. The BeginInvoke variants queue the
 * delegate and return the DispatcherOperation at once. The Safe ones wrap the delegate so its
 * exceptions are logged instead of thrown on the UI thread. The Invoke variants block until the
 * delegate has run and return its result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace UpdateManager.Core.Utils
{
    public static class DispatcherExt
    {
        public static DispatcherOperation BeginInvoke(this object parent, Action action)
        {
            return ExecuteBeginInvoke(parent, action, DispatcherPriority.Normal);
        }

        public static DispatcherOperation BeginInvoke(this object parent, Action action, DispatcherPriority priority)
        {
            return ExecuteBeginInvoke(parent, action, priority);
        }

        public static DispatcherOperation BeginInvokeSafe(this object parent, Action action, string errorMessage)
        {
            return ExecuteBeginInvoke(parent, () =>
            {
                // ExecuteSafe runs on the dispatcher thread, so an exception there logs
                // errorMessage under parent's type name and the DispatcherOperation completes
                // normally.
                parent.ExecuteSafe(action, errorMessage);
            }, DispatcherPriority.Normal);
        }

        public static DispatcherOperation BeginInvokeSafe(this object parent, Action action, DispatcherPriority priority, string errorMessage)
        {
            return ExecuteBeginInvoke(parent, () =>
            {
                parent.ExecuteSafe(action, errorMessage);
            }, priority);
        }

        /// <summary>
        /// Every BeginInvoke overload goes through here; the delegate is queued at the given
        /// priority and is not run here.
        /// </summary>
        private static DispatcherOperation ExecuteBeginInvoke(object parent, Action action, DispatcherPriority priority)
        {
            DispatcherOperation result;

            // Checked in order Window, then UserControl; any other receiver, null included, uses
            // Application.Current, which must exist.
            var window = parent as Window;
            if (window != null)
            {
                result = window.Dispatcher.BeginInvoke(priority, action);
            }
            else
            {
                var userControl = parent as UserControl;
                if (userControl != null)
                    result = userControl.Dispatcher.BeginInvoke(priority, action);
                else
                    result = Application.Current.Dispatcher.BeginInvoke(priority, action);
            }

            return result;
        }

        public static T Invoke<T>(this object parent, Func<T> action)
        {
            T result;
            var window = parent as Window;
            if (window != null)
            {
                // The generic Dispatcher.Invoke returns the Func's value already typed as T, so no
                // cast is needed here, unlike the timeout overload below.
                result = window.Dispatcher.Invoke(action);
            }
            else
            {
                var userControl = parent as UserControl;
                result = userControl != null ? userControl.Dispatcher.Invoke(action) : Application.Current.Dispatcher.Invoke(action);
            }

            return result;
        }

        public static object Invoke(this object parent, Action action)
        {
            object result;
            var window = parent as Window;
            if (window != null)
            {
                // Dispatcher.Invoke with a Delegate returns the delegate's return value as object,
                // which is null for an Action.
                result = window.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                var userControl = parent as UserControl;
                result = userControl != null ? userControl.Dispatcher.Invoke(DispatcherPriority.Normal, action) : Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }

            return result;
        }

        public static object Invoke(this object parent, TimeSpan timeout, Action action)
        {
            object result;
            var window = parent as Window;
            if (window != null)
            {
                // The timeout bounds how long the caller waits for the queued delegate to finish.
                result = window.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action);
            }
            else
            {
                var userControl = parent as UserControl;
                result = userControl != null ? userControl.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action) : Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action);
            }

            return result;
        }

        public static T Invoke<T>(this object parent, TimeSpan timeout, Func<T> action)
        {
            T result;
            var window = parent as Window;
            if (window != null)
            {
                // This Dispatcher overload returns object, so the result is cast back to T.
                result = (T)window.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action);
            }
            else
            {
                var userControl = parent as UserControl;
                result = userControl != null ? (T)userControl.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action) : (T)Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, timeout, action);
            }
            return result;
        }
    }
}
