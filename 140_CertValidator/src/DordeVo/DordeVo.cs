/*
 * Runs as a Windows service. On start it sets up logging, hosts a named-pipe WCF tracker service,
 * starts a socket service found by reflection and schedules weekly tracking jobs; on stop it shuts
 * these down. An AssemblyResolve handler loads missing assemblies from the executable's folder or
 * its parent, but only files that CertificateChecker accepts. The tracker and socket assemblies
 * pass through the same signature check before use. Logging is static and set up once per process,
 * and the tracker host is rebuilt from its Faulted event.
 */
using CertValidator;
using Pelnero.Main.Logging;
using Pelnero.Tracing;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.JobScheduler.Jobs;
using Rallato.Common.Tracker;
using Rallato.UsageTracker;
using Brivino.Logging;
using Rallato.Updater;
using FluentScheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Scheduler.Interfaces;
using Pelnero.Tracing.JobScheduler.Jobs.Interfaces;

namespace DordeVo
{
    internal class DordeVo : ServiceBase
    {
        /// <summary>
        /// The static flag makes logging set up only once per process, even if the service is
        /// started again.
        /// </summary>
        private static bool initializedLogging = false;
        /// <summary>
        /// Kept as object and cast to ILog on each use, so logging before InitLogging silently does
        /// nothing.
        /// </summary>
        private static object logger = null;

        /// <summary>
        /// Static because the AssemblyResolve handler reads it; it is set in the constructor before
        /// that handler is registered.
        /// </summary>
        private static string AssemblyDirectory { get; set; }
        private static string AssemblyParentDirectory { get; set; }

        /// <summary>
        /// Kept from StartSocketService so StopSocketService can call StopProcessing on the same
        /// instance. These stay null if the start failed.
        /// </summary>
        private object socketInstance = null;
        private MethodInfo socketStart = null;
        private MethodInfo socketStop = null;
        private IScheduleReoccuringTrackEvents scheduleReoccuringTrackEvents;

        /// <summary>
        /// The current tracker host; TrackerHost_Faulted replaces it through StartTracker.
        /// </summary>
        ServiceHost trackerHost = null;

        private System.ComponentModel.IContainer components = null;

        public DordeVo()
        {
            InitializeComponent();

            AssemblyDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // At a drive root Parent is null, so the parent directory falls back to the assembly
            // directory itself.
            AssemblyParentDirectory = new DirectoryInfo(AssemblyDirectory!)?.Parent?.FullName ?? AssemblyDirectory;
            // Registered here and removed in the finalizer. Until then, every failed assembly load
            // in the process reaches this handler.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        ~DordeVo()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = "invalid.dll";

            try
            {
                // A display name looks like "SocketService, Version=..., Culture=...", and the
                // text before the first comma, "SocketService", becomes "SocketService.dll". A
                // name without a comma makes IndexOf return -1, and Substring throws, so the whole
                // name is used.
                name = args.Name.Substring(0, args.Name.IndexOf(",", StringComparison.Ordinal));
                if (name.EndsWith(".resources"))
                {
                    // don't try to load a .resource.dll
                    return null;
                }
            }
            catch(ArgumentOutOfRangeException)
            {
                name = args.Name;

            }

            // The suffix is added only when missing, so a name already ending in .dll is not
            // doubled.
            if (!name.EndsWith(".dll"))
            {
                name += ".dll";
            }

            Assembly assembly = null;
            try
            {
                // The executable folder is tried first. The parent call does nothing when the
                // first call has already set assembly.
                LoadAssemblyFromFolder(ref assembly, AssemblyDirectory, name);
                LoadAssemblyFromFolder(ref assembly, AssemblyParentDirectory, name);
            }
            catch (Exception e)
            {
                // hack to handle UpdateManager.dll differently in base folder vs domain/Updater folder
                // although AssemblyPath is absolute to the Updater folder, the absense of an /AttributeS path entry in Updater.config
                // for version 9.3.160 (and previous) causes exceptions when attempting to load the assembly from the Updater folder.
                LoadAssemblyFromFolder(ref assembly, AssemblyParentDirectory, name);
                if (assembly == null)
                {
                    // This is reached only when the retry in the parent folder also produced
                    // nothing; it rethrows the original exception.
                    throw;
                }
            }

            // Null tells the runtime this handler could not resolve the name.
            return assembly;
        }

        /// <summary>
        /// Does nothing when assembly is already set. A file that fails the signature check is
        /// logged and not loaded, so assembly stays null for the next folder.
        /// </summary>
        private void LoadAssemblyFromFolder(ref Assembly assembly, string fromFolder, string assemblyName)
        {
            // not already loaded
            if (assembly == null)
            {
                // make full path filename
                string fullName = Path.Combine(fromFolder, assemblyName);

                // if assembly exists in folder of application
                if (File.Exists(fullName))
                {
                    // ensure assembly signed & version match
                    if (CertificateChecker.EnsureFileIsProperlySigned(fullName, false))
                    {
                        // load
                        assembly = Assembly.LoadFrom(fullName);
                    }
                    else
                    {
                        LogError("File is not signed correctly: " + fullName);
                    }
                }
                else
                {
                    LogInfo("File is not found: " + fullName);
                }
            }
        }

        public void ManualStart(string[] args)
        {
            // Lets console mode run the same startup path that the service control manager would
            // trigger.
            this.OnStart(args); // yes, this is how you really do a manual start for a specific service //
        }

        public void ManualStop()
        {
            OnStop();
        }

        protected override void OnStart(string[] args)
        {
            // Do these things in this order and don't skip any
            this.InitLogging();
            // Logging must come first so the later steps can log. StartTracker throws when the
            // tracker fails its signature check or its host cannot open, which stops OnStart
            // before the socket and job steps, whose own errors are caught.
            this.StartTracker();
            this.StartSocketService();
            this.ScheduleEventTrackerJobs();

            // May want to set recovery actions for the service in the Services Applet
        }

        protected override void OnStop()
        {
            // Reverse order
            this.StopTracker();
            // StopTracker and StopSocketService catch their own errors, so a failure in either
            // still lets the later steps run.
            this.StopSocketService();
            this.StopEventTrackerJobs();    
        }
        #region Logging Helpers

        private void InitLogging()
        {
            if (!initializedLogging)
            {
                Logging.Factory = new LogFactory();
                Logging.ConfigureLogging();
                logger = Logging.MakeLogger<DordeVo>();

                initializedLogging = true;
            }
        }

        private void LogInfo(string info)
        {
            (logger as ILog)?.Info(info);
        }

        private void LogError(string error)
        {
            // Also written to the console, so errors show in console mode and before logging is
            // set up.
            Console.WriteLine("ERROR: " + error);
            (logger as ILog)?.Error(error);
        }
        #endregion

        #region Tracker
        /// <summary>
        /// This function is responsible for initializing the Tracker Service Host
        /// and restarting it through the Faulted handler if it fails later on
        /// </summary>
        private void StartTracker()
        {
            this.LogInfo("Starting Tracker - Begin");
            NetNamedPipeBinding binding;
            try
            {
                // Uses the RegularBinding settings from configuration. If that entry is absent the
                // constructor throws, and default named-pipe settings are used instead.
                binding = new NetNamedPipeBinding("RegularBinding");
            }
            catch (Exception)
            {
                binding = new NetNamedPipeBinding();
            }

            // Ensure assembly properly signed/hashed
            if (!CertificateChecker.EnsureFileIsProperlySigned(typeof(PelneroUsageTracker).Assembly.Location, false))
            {
                // Thrown before any host exists, so OnStart fails and nothing is left open.
                throw new InvalidOperationException("Tracker is not signed");
            }

            // The endpoint address added below is relative to this base and uses the pipe name
            // from TrackerPipes.GetPipeNameForCurrentWindowsUser.
            trackerHost = new ServiceHost(typeof(PelneroUsageTracker), new Uri[] { new Uri("net.pipe://localhost/rallato") });

            this.trackerHost.AddServiceEndpoint(typeof(ITrackerService),
                        binding,
                        TrackerPipes.GetPipeNameForCurrentWindowsUser());

            this.trackerHost.Open();

            // setup handler in case tracker host dies, we can restart
            this.trackerHost.Faulted += this.TrackerHost_Faulted;
            this.LogInfo("Starting Tracker - Complete");
        }
        private void StopTracker()
        {
            LogInfo("Stopping Tracker - Begin");
            try
            {
                if(this.trackerHost != null && this.trackerHost.State != CommunicationState.Closed)
                {
                    this.trackerHost.Close();
                    // Waits up to one second for the host to reach Closed; on timeout SpinUntil
                    // returns false and the host is disposed anyway.
                    System.Threading.SpinWait.SpinUntil( () => this.trackerHost.State == CommunicationState.Closed, 1000); // one second for tracker to completely close
                    ((IDisposable)this.trackerHost)?.Dispose();
                }
               
            }
            catch (Exception e)
            {
                Console.WriteLine("Unknown error occured stopping tracker: " + e.Message + " " + e.InnerException?.Message);
            }

            this.LogInfo("Stopping Tracker - Complete");
        }

        /// <summary>
        /// Aborts and disposes the faulted host, then StartTracker creates a new host and attaches
        /// this handler to it. If the restart fails, the error is logged and rethrown from the
        /// event.
        /// </summary>
        private void TrackerHost_Faulted(object sender, EventArgs e)
        {
            try
            {
                // Safely attempt abort and Dispose of nicely
                trackerHost.Abort();
                ((IDisposable)trackerHost)?.Dispose();

                StartTracker();
            }
            catch (Exception er)
            {
                LogError("Service Faulted and could not be restarted: " + er.Message + " " + er.InnerException?.Message);
                throw;
            }
        }

        #endregion

        #region Sockets
        /// <summary>
        /// Method to Start Socket Service via Reflection
        /// </summary>
        public void StartSocketService()
        {
            this.LogInfo("Starting Socket Service - Begin");
            try
            {

                // Loading by simple name can go through the AssemblyResolve handler above. The
                // explicit check below also covers an assembly found by normal probing.
                Assembly socketAssembly = Assembly.Load("SocketService");

                // Ensure assembly properly signed/hashed
                if (!CertificateChecker.EnsureFileIsProperlySigned(socketAssembly.Location, false))
                {
                    throw new InvalidOperationException("SocketService is not signed");
                }

                // GetType returns null instead of throwing when the type is absent, which the
                // branch below handles.
                Type seriveType = socketAssembly.GetType("Rallato.SocketService.DataServicesSocket");

                if (seriveType != null)
                {
                    socketInstance = Activator.CreateInstance(seriveType);

                    if (socketInstance != null)
                    {
                        socketStart = seriveType.GetMethod("StartProcessing");
                        // Both methods are looked up here. If StartProcessing is absent, Invoke on
                        // null throws and the catch below logs it.
                        socketStop = seriveType.GetMethod("StopProcessing");

                        socketStart.Invoke(socketInstance, new object[0]);
                    }
                    else
                    {
                        string error = "Could not create socket type instance";
                        Console.WriteLine(error);
                        this.LogError(error);
                    }
                }
                else
                {
                    string error = "Could not locate socket service type";
                    Console.WriteLine(error);
                    this.LogError(error);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so OnStart still goes on to schedule the
                // jobs.
                this.LogError("Unable to start socket service: " + ex.Message + ex.InnerException?.Message);
            }

            this.LogInfo("Starting Socket Service - Complete");
        }

        private void StopSocketService()
        {
            this.LogInfo("Stop Socket Service - Begin");

            if (this.socketInstance == null)
            {
                this.LogInfo("Socket Service Null - Complete");
                return;
            }

            try
            {
                // socketStop is null when StopProcessing was not found, and then nothing is
                // called.
                this.socketStop?.Invoke(this.socketInstance, new object[0]);
            }
            catch
            {
                // Don't rethrow TBH
            }

            this.LogInfo("Stop Socket Service - Complete");
        }

        #endregion

        #region Event Tracking Jobs
        
        private void ScheduleEventTrackerJobs()
        {
            this.LogInfo("Starting Schedule-EventTracking-Jobs");
            try
            {
                var trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService();
                var selectPatientConfigurationJob = new PublishSelectPatientConfigurationJob(trackingEventService);
                var userEmailTrendsJob = new PublishUserEmailTrendsJob(trackingEventService, new ErxProvInfoService());
                var passwordStatusJob = new PublishPracticePasswordStatusJob(trackingEventService, new ProviderAccountService());
                var dbAccessHelper = new DbAccessHelper();
             
                // The job receives a delegate, so the update settings are read each time the job
                // runs; it yields true only when both major and minor updates are enabled.
                var updateManagerAutoUpdateJob = new PublishUpdateMangerAutoUpdateJob(trackingEventService, () => dbAccessHelper.IsMajorUpdatesEnabled() && dbAccessHelper.IsMinorUpdatesEnabled());

                // Each key is a job action and each value sets its schedule: Mondays at 7:00,
                // 7:03, 7:06 and 7:08.
                var jobSchedules = new Dictionary<Action, Action<Schedule>>
                {
                    {async ()=>await updateManagerAutoUpdateJob.ExecuteAsync(), schedule =>schedule.ToRunEvery(0).Weeks().On(DayOfWeek.Monday).At(7, 0)        },
                    {async ()=>await selectPatientConfigurationJob.ExecuteAsync(), schedule => schedule.ToRunEvery(0).Weeks().On(DayOfWeek.Monday).At(7, 3)},
                    {async ()=>await userEmailTrendsJob.ExecuteAsync(), schedule=>schedule.ToRunEvery(0).Weeks().On(DayOfWeek.Monday).At(7, 6)},
                    {async ()=>await passwordStatusJob.ExecuteAsync(), schedule=>schedule.ToRunEvery(0).Weeks().On(DayOfWeek.Monday).At(7, 8)},
                };

                scheduleReoccuringTrackEvents = new ScheduleReoccuringTrackEvents();
                scheduleReoccuringTrackEvents.ScheduleEventTrackerJobs(jobSchedules);
                
            }
            catch (Exception e)
            {
                LogError($"{e.Message}{Environment.NewLine}{e.StackTrace}");
                // Returning early skips the completion log, so the log shows that scheduling did
                // not finish.
                return;
            }

            this.LogInfo("Starting Schedule-EventTracking-Jobs Completed");
        }

        private void StopEventTrackerJobs()
        {
            this.LogInfo("Stopping Schedule-EventTracking-Jobs");
            // Null when scheduling failed before the scheduler was created, and then there is
            // nothing to stop.
            this.scheduleReoccuringTrackEvents?.Stop();
            this.LogInfo("Stopping Schedule-EventTracking-Jobs Completed");
        }
        #endregion

        #region Dispose Stuff

        protected override void Dispose(bool disposing)
        {
            // The components container from InitializeComponent is released only on an explicit
            // Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "DordeVo";
        }
        #endregion
    }
}
