/*
 * Defines an event through which a subclass can report a request to launch an application. The
 * event args carry the program name, its command-line parameters and whether the process should be
 * waited on.
 */
using System;

namespace Rallato.Updater.Core.Proxy
{
    public class BaseProxyLaunchApplication
    {
        public delegate void UpdateManagerLaunchApplicationEventHandler(object sender, UpdateManagerLaunchApplicationEventArgs e);

        public event UpdateManagerLaunchApplicationEventHandler LaunchApplicationFired;

        /// <summary>
        /// Raises LaunchApplicationFired. The null-conditional makes this a no-op when there are no
        /// subscribers.
        /// </summary>
        protected virtual void OnLaunchApplicationFired(UpdateManagerLaunchApplicationEventArgs e)
        {
            LaunchApplicationFired?.Invoke(this, e);
        }
    }

    public class UpdateManagerLaunchApplicationEventArgs : EventArgs
    {
        public UpdateManagerLaunchApplicationEventArgs(string applicationName, string commandLineParameters, bool waitForProcessToComplete)
        {
            ApplicationName = applicationName;
            CommandLineParameters = commandLineParameters;
            WaitForProcessToComplete = waitForProcessToComplete;
        }

        public string ApplicationName { get; private set; }
        public string CommandLineParameters { get; private set; }
        public bool WaitForProcessToComplete { get; private set; }
    }
}
