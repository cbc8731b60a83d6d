/*
 * Limits how many processes of one module run at once by having each process claim one of a
 * numbered set of named mutexes, for the module type set through ModuleType. ModuleType must be
 * assigned before Enforcer is first read, because the lazily built singleton reads the module's
 * instance limit in its constructor. When the limit is one, the process that wins the mutex starts
 * the remoting server and turns what later processes send into NextInstanceStarted or
 * ModuleActivationRequest events. A losing process hands its arguments or an activation request to
 * the winner and brings its window forward. Dispose or the finalizer releases the claimed mutex.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Pelnero.SingleInstance;
using Rallato.Common.WinInvoke;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Pelnero.SingleInstance
{
    /// <summary>
    /// Handlers get the copied command-line arguments of a later process; OnNextInstanceStarted
    /// decides which thread each handler runs on.
    /// </summary>
    public delegate void NextInstanceStartedEventHandler(NextInstanceStartedEventArgs e);

    public class NextInstanceStartedEventArgs : EventArgs
    {
        /// <summary>
        ///  Constructor of the Event arguments for when the next instance is started
        /// </summary>
        /// <param name="newArgs">The args passed into the user trying to start a new instance</param>
        public NextInstanceStartedEventArgs(string[] newArgs)
        {
            //Create a copy of the incoming args param.
            args = new string[newArgs.Length];
            // The copy keeps later changes to the caller's array out of args; callers check for
            // null first, since newArgs.Length would throw on null.
            newArgs.CopyTo(args, 0);
        }
        //The incoming info
        public string[] args;
    }


    public class InstanceEnforcer : IDisposable
    {
        /// <summary>
        /// In Startup, only NoMoreInstancesAllowed stops the launch; the other two values both let
        /// it go on.
        /// </summary>
        public enum HandlePreviousInstanceReturnValue
        {
            NoPreviousInstanceFound,
            InstanceAllowed,
            NoMoreInstancesAllowed
        }

        /// <summary>
        /// Write-once: the ModuleType setter changes it only while it still holds InvalidModule.
        /// </summary>
        private static Rallato.Common.EPelneroModule m_PelneroModule = EPelneroModule.InvalidModule;
        /// <summary>
        /// -1 means no limit: the constructor takes no mutex, and HandlePrevInstance then always
        /// answers InstanceAllowed.
        /// </summary>
        private static int m_maxInstanceCount = -1;

        private static InstanceEnforcer m_onlyEnforcer;

        private NextInstanceStartedEventHandler _onNextInstanceStarted;

        /// <summary>
        /// Named mutex for the slot this process won; null after the multi-instance loop when every
        /// slot was taken.
        /// </summary>
        private Mutex m_processSync = null;
        /// <summary>
        /// The createdNew result of the Mutex constructor: true only when this process created the
        /// named mutex for its slot, and so owns it.
        /// </summary>
        private bool m_ownsMutex = false;


        private InstanceEnforcer()
        {
            if (m_maxInstanceCount != -1)
            {
                if (m_maxInstanceCount == 1)
                {
                    // The single-instance case uses only slot 1 (base name plus "1"); the mutex is
                    // requested as initially owned, so its creator holds it until Release.
                    m_processSync = new Mutex(true,
                        RallatoInstanceEnforcementFunctions.GenerateMutexBaseName(m_PelneroModule) + 1, out m_ownsMutex);

                    if (m_ownsMutex)
                    {
                        // Only the owner of slot 1 hosts the remoting server, which gives later
                        // processes exactly one target for their arguments.
                        RemoteServer.Start(m_PelneroModule);
                        RemoteServer.RemotingServer.RemoteDataReceived += new RemoteDataReceivedEventHandler(RemotingServer_OnRemoteDataReceived);
                    }


                }
                else
                {
                    // The multi-instance case probes slots 1 to max in order and keeps the first
                    // one this process creates. Example with a max of 3 and slots 1 and 2 held:
                    // passes 1 and 2 get createdNew false and move on, and pass 3 creates slot 3
                    // and stops. If all slots are held, the loop ends with m_ownsMutex false and
                    // m_processSync null.
                    bool found = false;
                    int iCount = 1;
                    while ((found == false) && (iCount <= m_maxInstanceCount))
                    {
                        m_processSync = new Mutex(true,
                            RallatoInstanceEnforcementFunctions.GenerateMutexBaseName(m_PelneroModule) + iCount, out m_ownsMutex);

                        if (!m_ownsMutex)
                        {
                            m_processSync = null;
                            iCount++;
                        }

                        else
                        {
                            found = true;

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Built on first read; any later ModuleType change no longer affects the mutex already
        /// taken.
        /// </summary>
        public static InstanceEnforcer Enforcer
        {
            get
            {
                if (m_onlyEnforcer == null)
                    m_onlyEnforcer = new InstanceEnforcer();

                return m_onlyEnforcer;
            }
        }

        public event NextInstanceStartedEventHandler NextInstanceStarted
        {
            add
            {
                _onNextInstanceStarted += value;
            }
            remove
            {
                _onNextInstanceStarted -= value;
            }
        }

        /// <summary>
        /// Raised when a later process asks this one to come forward without passing arguments.
        /// </summary>
        public event EventHandler ModuleActivationRequest;

        public static EPelneroModule ModuleType
        {
            get
            {
                return m_PelneroModule;
            }
            set
            {
                // Only the first assignment counts, so the module and its limit stay fixed for the
                // rest of the process.
                if (m_PelneroModule == EPelneroModule.InvalidModule)
                {
                    m_PelneroModule = value;
                    m_maxInstanceCount = RallatoInstanceEnforcementFunctions.GetMaxAllowedInstanceCount(m_PelneroModule);
                }
            }
        }

        /// <summary>
        /// Subscribed only in the single-instance owner; it turns incoming remoting messages into
        /// this class's own events.
        /// </summary>
        void RemotingServer_OnRemoteDataReceived(RemoteDataReceivedEventArgs e)
        {
            switch (e.Message)
            {
                // Strings set through RemoteServer.InfoStrings come through the string[]
                // event-args constructor, which leaves Message at its default ArgumentsPass (0),
                // so they also land here.
                case RemoteMessage.ArgumentsPass:
                    if (e.RemoteDataStrings != null)
                    {
                        OnNextInstanceStarted(new NextInstanceStartedEventArgs(e.RemoteDataStrings));
                    }
                    break;

                case RemoteMessage.ActivateInstance:
                    // Copied to a local so that a handler removed between the null check and the
                    // call can't turn the call into a null dereference.
                    EventHandler temp = ModuleActivationRequest;

                    if (temp != null)
                        temp(this, EventArgs.Empty);
                    break;
            }
        }


        /// <summary>
        /// Reads the outcome of the constructor's mutex claim and claims nothing itself. With a
        /// limit of 1, for example, the first process gets NoPreviousInstanceFound, while a second
        /// one signals the first and then gets NoMoreInstancesAllowed.
        /// </summary>
        public HandlePreviousInstanceReturnValue HandlePrevInstance(string[] args)
        {
            if (m_maxInstanceCount == -1)
                return HandlePreviousInstanceReturnValue.InstanceAllowed;

            if (m_ownsMutex)
            {
                if (m_maxInstanceCount == 1)
                    return HandlePreviousInstanceReturnValue.NoPreviousInstanceFound;
                else
                    return HandlePreviousInstanceReturnValue.InstanceAllowed;
            }
            else
            {
                // The hand-off happens only in single-instance mode, where the running process
                // hosts the remoting server; PresenterShowMode is left out of it.
                if ((m_maxInstanceCount == 1) && (m_PelneroModule != EPelneroModule.PresenterShowMode))
                      ActivateFirstProcess(args);

                return HandlePreviousInstanceReturnValue.NoMoreInstancesAllowed;
            }
        }

        /// <summary>
        /// Attempts to find an already running instance of the DS module executable and activate it.
        /// </summary>
        public void ActivateFirstProcess(string[] args)
        {
            // Find ourselves
            Process thisInstance = Process.GetCurrentProcess();

            // The other instance is found by process name, skipping this process's id; when
            // several match, the first one returned is used.
            Process firstInstance = Process.GetProcessesByName(thisInstance.ProcessName).FirstOrDefault(p => p.Id != thisInstance.Id);

            if (firstInstance != null)
            {
                //Ensure that the other process hasn't changed it's status since this process was hung
                firstInstance.Refresh();

                // Non-empty arguments go as ArgumentsPass, so the running process raises
                // NextInstanceStarted; otherwise only an activation request is sent, which raises
                // ModuleActivationRequest.
                if (args != null && args.Any())
                {
                    RemoteClient.SendDataToServer(m_PelneroModule, args);
                }
                else
                {
                    RemoteClient.SendDataToServer(m_PelneroModule, RemoteMessage.ActivateInstance);
                }

                // A minimized main window is passed to ShowWindow; otherwise focus goes to its
                // last active popup, so an open dialog owned by that window comes forward instead
                // of the main window.
                IntPtr hWnd = firstInstance.MainWindowHandle;
                if (Win32.IsIconic(hWnd))
                    Win32.ShowWindow(hWnd, 9);
                else
                    hWnd = Win32.GetLastActivePopup(hWnd);
                Win32.SetForegroundWindow(hWnd);
            }
        }


        /// <summary>
        /// Each subscriber is called on its own. One whose target implements ISynchronizeInvoke,
        /// such as a form, gets the call posted with BeginInvoke to its thread without blocking.
        /// Any other, including a static method with no target, runs at once on the caller's
        /// thread, which is the remoting thread.
        /// </summary>
        protected void OnNextInstanceStarted(NextInstanceStartedEventArgs e)
        {
            if (_onNextInstanceStarted != null)
            {
                foreach (Delegate invoker in _onNextInstanceStarted.GetInvocationList())
                {
                    var control = invoker.Target as System.ComponentModel.ISynchronizeInvoke;
                    if (control == null)
                    {
                        invoker.DynamicInvoke(e);
                    }
                    else
                    {
                        control.BeginInvoke(invoker, new object[] { e });
                    }
                }

            }
        }

        /// <summary>
        /// Backs up Dispose so the mutex is still given up when Dispose is never called.
        /// </summary>
        ~InstanceEnforcer()
        {
            Release();
        }

        /// <summary>
        /// Releases the instance mutex when this instance owns it.
        /// </summary>
        void Release()
        {
            // ReleaseMutex errors are swallowed so the flag is still cleared and further Release
            // calls do nothing.
            if (m_ownsMutex)
            {
                try
                {
                    m_processSync.ReleaseMutex();
                }
                catch
                { }

                m_ownsMutex = false;
            }
        }

        public void Dispose()
        {
            Release();

            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Builds the names both ends of the IPC channel must agree on; each one includes the user name
    /// and the module, so every user gets a separate channel per module.
    /// </summary>
    internal static class RemotingStringGenerator
    {
        internal const string ServerNamePrefix = "Rallato.Remote.";
        /// <summary>
        /// Generates a machine-wide unique name for a Remote IPC server
        /// </summary>
        /// <param name="Module">RallatoModuleType of the server to be created</param>
        /// <returns>A machine-wide unique name for a server</returns>
        public static string GenerateServerName(Rallato.Common.EPelneroModule Module)
        {
            // Example: user USER and module Perio give "Rallato.Remote.USER.Perio", which is the
            // channel's port name.
            return ServerNamePrefix + Environment.UserName + "." + Module.ToString();
        }

        /// <summary>
        /// Generates a machine-wide unique URI for a Remote IPC server object
        /// </summary>
        /// <param name="Module">RallatoModuleType of the server to be created</param>
        /// <returns>A machine-wide unique URI for a server object</returns>
        public static string GenerateRemoteObjectURI(Rallato.Common.EPelneroModule Module)
        {
            return "Rallato." + Environment.UserName + ".RCLPasser-" + Module.ToString();
        }

        /// <summary>
        /// Creates a machine-wide unique URI for a Remote IPC server object reference
        /// </summary>
        /// <param name="Module">RallatoModuleType of the server</param>
        /// <returns>A machine-wide unique URI for a server object reference</returns>
        public static string GenerateServerURL(Rallato.Common.EPelneroModule Module)
        {
            return String.Format("ipc://{0}/{1}", GenerateServerName(Module), GenerateRemoteObjectURI(Module));
        }
    }
}
