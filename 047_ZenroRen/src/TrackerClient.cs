/*
 * Sends usage-tracking calls over a WCF named pipe to a local Windows service. Most public
 * tracking methods queue the work on the thread pool and return at once: 1 if it was queued, -1
 * only if queuing itself throws. The queued work checks the shared proxy and channel factory,
 * rebuilds them when they are null, Closed or Faulted, calls the service, and logs then swallows
 * any failure. The factory and proxy are static, so every instance shares one connection, and
 * fault handlers rebuild it under a static lock. Initialize first requires the service to report
 * Running, which is always assumed under a debugger, through an overridable IServiceController.
 */
using System.ServiceModel.Channels;
using Rallato.Common.Tracker;
using System;
using System.Diagnostics;
using System.ServiceModel;
using Rallato.Shared.Legacy;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace ZenroRen
{
    public class TrackerClient : ITracker
    {
        /// <summary>
        /// Set by Start and read when TrackEvent or ForceTrack work runs, so those events go to the
        /// last started module.
        /// </summary>
        protected string m_currentModule;
        /// <summary>
        /// Captured once at construction and sent with Start and with every tracked event.
        /// </summary>
        protected int m_ProcessId;
        /// <summary>
        /// Holds the serial from Start, with null stored as "Unknown". It stays null until Start is
        /// called.
        /// </summary>
        private string _serial;

        /// <summary>
        /// With a value of 1, StartTrackingAsync makes a single attempt.
        /// </summary>
        readonly int MaxStartAttempts = 1;

        public TrackerClient()
        {
            m_ProcessId = Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Overridable source of the user id sent with Start, Stop and events.
        /// </summary>
        protected virtual string GetLoggedInUser()
        {
            return Password.GetLoggedUserId();
        }
        #region ITracker Members
        /// <summary>
        /// Returns true only if the old connection was torn down, the service is Running, and a new
        /// proxy answered IsAlive. errorMessage is filled only when the service is not running.
        /// Exceptions are written to the console and leave errorMessage empty.
        /// </summary>
        public bool Initialize(out string errorMessage)
        {
            bool bInit = false;
            errorMessage = "";

            try
            {
                // close any lingering instances
                CloseProxy();
                // The proxy is closed before the factory that created it.
                CloseChannelFactory();

                // check if service is running
                if (GetUsageServiceStatus() != ServiceControllerStatus.Running)
                {
                    errorMessage = "A vital service required for Pelnero is not running.  Either start the \"Pelnero Client Service\" or restart your machine to start the service automatically.";
                    return bInit;
                }

                // Start 
                proxy = GetWCFTrackerProxy();
                // Calling an operation opens the channel, so an unreachable pipe throws here
                // rather than on the first tracking call.
                proxy.IsAlive();
                bInit = true;
            }
            catch (Exception e)
            {
                // make sure we can close failed channels
                Console.WriteLine("Failed to initialize tracker: " + e.Message);
                CloseChannelFactory();
            }
            return bInit;
        }

        /// <summary>
        /// An Opened factory is closed gracefully and a Faulted one is aborted, because Close on a
        /// faulted WCF object throws. Other states are left alone. The Faulted handler is detached
        /// before the reference is dropped, so the discarded factory cannot trigger a rebuild.
        /// </summary>
        void CloseChannelFactory()
        {
            if (channelFactory != null)
            {
                switch (channelFactory.State)
                {
                    case CommunicationState.Opened:
                        channelFactory.Close();
                        break;
                    case CommunicationState.Faulted:
                        channelFactory.Abort();
                        break;
                    default:
                        break;
                }
                channelFactory.Faulted -= ChannelFactory_Faulted;
                channelFactory = null;
            }
        }

        /// <summary>
        /// The result of Initialize is ignored, so on return the factory and proxy may still be
        /// null.
        /// </summary>
        void ValidateChannelFactory()
        {
            string errorMessage;

            if (channelFactory != null)
            {
                if (channelFactory.State == CommunicationState.Faulted ||
                    channelFactory.State == CommunicationState.Closed)
                {
                    // clean closed proxy and channel
                    CloseProxy();
                    CloseChannelFactory();
                    // If this Initialize fails before a factory exists, the null check below runs
                    // Initialize a second time.
                    Initialize(out errorMessage);
                }
            }

            if (channelFactory == null)
            {
                Initialize(out errorMessage);
            }
        }

        /// <summary>
        /// Opened proxies are closed and Faulted ones aborted, for the same reason as the factory.
        /// The field is cleared only when the proxy is a communication object.
        /// </summary>
        void CloseProxy()
        {
            ICommunicationObject commObject = proxy as ICommunicationObject;

            if (commObject != null)
            {
                switch (commObject.State)
                {
                    case CommunicationState.Opened:
                        commObject.Close();
                        break;
                    case CommunicationState.Faulted:
                        commObject.Abort();
                        break;
                    default:
                        break;
                }

                (proxy as IDisposable)?.Dispose();

                proxy = null;
            }
        }

        /// <summary>
        /// A proxy in the Closed or Faulted state is replaced, and a null proxy is rebuilt.
        /// </summary>
        void ValidateProxy()
        {
            bool bRecycleProxy = proxy == null;

            ICommunicationObject commObject = proxy as ICommunicationObject;

            if (commObject != null)
            {
                switch (commObject.State)
                {
                    case CommunicationState.Closed:
                        bRecycleProxy = true;
                        break;
                    case CommunicationState.Faulted:
                        bRecycleProxy = true;
                        break;
                }
            }

            // ValidateChannelFactory may already have set a proxy through Initialize. A channel is
            // created here only if none exists, and GetWCFTrackerProxy builds a factory if needed.
            if (bRecycleProxy)
            {
                Console.WriteLine("Tracker Proxy Invalid: Getting new connection");

                // clean closed proxy and channel
                CloseProxy();
                ValidateChannelFactory();

                if (proxy == null)
                {
                    proxy = GetWCFTrackerProxy();
                }
            }
        }

        /// <summary>
        /// A fixed single backtick.
        /// </summary>
        public string TrackDelimeter
        {
            get
            {
                return "`";
            }
        }

        /// <summary>
        /// Returns before the service call completes. For example, Start("Main", null) stores
        /// "Unknown" as the serial and returns 1 even if the service is unreachable.
        /// </summary>
        public int Start(string module, string serial)
        {
            if (_serial != serial)
            {
                _serial = serial ?? "Unknown";
            }
            m_currentModule = module;

            try
            {
                // Moving starting off from the main thread since this can take a bit to start
                Task.Run(() => StartTrackingAsync(_serial, module));
            }
            catch
            {
                return -1;
            }
            return 1;
        }

        //We would prefer if this interface were asynchronous since we can basically offload all 
        //the tracking onto another process and return, but we cannot change the interface to avoid breaking
        //all the others
        protected async Task StartTrackingAsync(string serial, string module)
        {
            // A failed attempt continues to the next try and a success breaks out. The outcome is
            // never reported to the caller.
            for (int tries = 1; tries <= MaxStartAttempts; tries++)
            {
                try
                {
                    // The blocking WCF calls run on a pool thread. ConfigureAwait(false) avoids
                    // resuming on a captured context.
                    await Task.Run(() =>
                    {
                        ValidateProxy();
                        proxy.Start(serial, GetLoggedInUser(), m_ProcessId);
                    }).ConfigureAwait(false);
                }
                catch
                {
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// The lambda reads _serial when the queued work runs, not when StopTracking is called.
        /// </summary>
        public int StopTracking()
        {
            try
            {
                Task.Run(() => StopTrackingAsync(_serial));
            }
            catch
            {
                return -1;
            }

            return 1;
        }

        protected async Task StopTrackingAsync(string serial)
        {
            try
            {
                await Task.Run(() =>
                {
                    ValidateProxy();
                    proxy.Stop(GetLoggedInUser(), serial);
                    // After Stop, the shared proxy and factory are torn down for all instances,
                    // and the next call rebuilds them through ValidateProxy.
                    CloseProxy();
                    CloseChannelFactory();
                }).ConfigureAwait(false);
            }
            catch
            {
                Console.WriteLine("Failed to stop tracker");
            }
        }

        /// <summary>
        /// The module comes from m_currentModule when the queued work runs.
        /// </summary>
        public int TrackEvent(string eventdata, string customdata, bool force)
        {
            try
            {
                Task.Run(() => TrackEventAsync(m_currentModule, eventdata, customdata));
            }
            catch
            {
                return -1;
            }

            return 1;
        }

        protected async Task TrackEventAsync(string module, string eventdata, string customdata)
        {
            try
            {
                await Task.Run(() =>
                {
                    ValidateProxy();
                    // Pings the service before sending the event, so a dead channel fails here and
                    // the event is dropped after being logged.
                    proxy.IsAlive();
                    proxy.TrackEvent(_serial, module, eventdata, customdata, GetLoggedInUser(), m_ProcessId);
                }).ConfigureAwait(false);
            }
            catch
            {
                Console.WriteLine("Failed to track event");
            }
        }

        public int ForceTrack(string eventdata, string customdata)
        {
            // Follows the same asynchronous path as TrackEvent.
            return TrackEvent(eventdata, customdata, true);
        }
        /// <summary>
        /// Uses the given module for this event only and leaves m_currentModule unchanged.
        /// </summary>
        public int OverrideModuleTrack(string module, string eventdata, string customdata)
        {
            try
            {
                Task.Run(() => TrackEventAsync(module, eventdata, customdata));
            }
            catch
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Blocks until the event is sent. It uses a temporary channel from the shared factory so
        /// the shared proxy is not touched. Any failure returns -1, including a throw from Close on
        /// a faulted temporary channel.
        /// </summary>
        public int OverrideModuleTrackSynchronous(string module, string eventdata, string customdata)
        {
            try
            {
                ValidateChannelFactory();

                ITrackerService tempProxy = null;
                try
                {
                    tempProxy = GetWCFTrackerProxy();
                    tempProxy.IsAlive();
                    tempProxy.TrackEvent(_serial, module, eventdata, customdata, GetLoggedInUser(), m_ProcessId);
                }
                finally
                {
                    (tempProxy as ICommunicationObject)?.Close();
                }
            }
            catch
            {
                return -1;
            }

            return 1;

        }
        #endregion

        /// <summary>
        /// Under an attached debugger the service check always passes.
        /// </summary>
        ServiceControllerStatus GetUsageServiceStatus()
        {
            // allow service to run if in debug
            if (Debugger.IsAttached)
            {
                return ServiceControllerStatus.Running;
            }

            return GetUsageServiceController().GetStatus();
        }

        /// <summary>
        /// Creates the shared factory lazily on a NetNamedPipeBinding. It addresses a pipe named
        /// per Windows user and hooks Proxy_Faulted on each new channel. On failure it closes and
        /// disposes the factory, then rethrows to the caller.
        /// </summary>
        protected virtual ITrackerService GetWCFTrackerProxy()
        {
            try
            {
                if (channelFactory == null)
                {
                    // user pipe name in case of user switching
                    channelFactory = new ChannelFactory<ITrackerService>(new NetNamedPipeBinding());
                    channelFactory.Faulted += ChannelFactory_Faulted;

                }

                ITrackerService proxy = channelFactory.CreateChannel(new EndpointAddress("net.pipe://localhost/rallato/" + TrackerPipes.GetPipeNameForCurrentWindowsUser()));
                ICommunicationObject clientChannel = proxy as ICommunicationObject;
                if (clientChannel != null)
                {
                    clientChannel.Faulted += Proxy_Faulted;
                }

                return proxy;
            }
            catch (Exception e)
            {
                (channelFactory as ICommunicationObject)?.Close();

                (channelFactory as IDisposable)?.Dispose();

                Console.WriteLine("Failed to create tracker channel: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Tears down the faulted proxy, then rebuilds the factory if needed and creates a
        /// replacement channel. The lock keeps concurrent fault events from rebuilding at the same
        /// time.
        /// </summary>
        void Proxy_Faulted(object sender, EventArgs e)
        {
            lock (faultObject)
            {
                CloseProxy();
                ValidateChannelFactory();

                if (proxy == null)
                {
                    proxy = GetWCFTrackerProxy();
                }
            }
        }

        /// <summary>
        /// A faulted factory triggers a full Initialize, which discards and rebuilds both the
        /// factory and the proxy.
        /// </summary>
        void ChannelFactory_Faulted(object sender, EventArgs e)
        {
            lock (faultObject)
            {
                string errorMessage;
                Initialize(out errorMessage);
            }
        }

        protected virtual IServiceController GetUsageServiceController()
        {
            return new UsageServiceController();
        }

        /// <summary>
        /// Static, so all TrackerClient instances in the process share this connection.
        /// </summary>
        protected static IChannelFactory<ITrackerService> channelFactory = null;
        protected static ITrackerService proxy = null;
        /// <summary>
        /// Only the two fault handlers lock on this object.
        /// </summary>
        static readonly object faultObject = new object();
    }

    /// <summary>
    /// Reads the status of a Windows service found by display or service name.
    /// </summary>
    internal class UsageServiceController : IServiceController
    {
        public ServiceControllerStatus GetStatus()
        {
            try
            {
                System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController(UsageServiceName);
                return service.Status;
            }
            catch
            {
                // Any error, such as a service that is not installed, is reported as Stopped, so
                // Initialize refuses to connect.
                return ServiceControllerStatus.Stopped;
            }
        }

        public bool Start()
        {
            // Reports success without starting anything.
            return true;
        }

        readonly string UsageServiceName = "Pelnero Client Service";
    }

    /// <summary>
    /// Lets TrackerClient subclasses supply another status source through
    /// GetUsageServiceController.
    /// </summary>
    public interface IServiceController
    {
        ServiceControllerStatus GetStatus();

        bool Start();
    }
}
