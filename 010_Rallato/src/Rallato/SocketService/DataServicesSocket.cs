/*
 * Hosts the socket service. On a server machine it initializes database access, opens a
 * connection, creates one socket manager for the DataSocket user type, loads the message handler
 * plugins and starts the manager. If initialization fails, a retry is scheduled every minute.
 * Incoming messages are routed by their serviceDataType to the first plugin that accepts that
 * type. They run as background tasks, which a 20-second timer prunes and StopProcessing waits on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallato.Common.Data;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.Common.SocketService;
using Rallato.Common.Timer;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.PORep.Partners;
using Brivino.Logging;
namespace Rallato.SocketService;

public class DataServicesSocket
{
    private SharedHelper? sharedHelper;
    private IGenerationConnection? connection;
    /// <summary>
    /// Filled by InitializeStartup, which clears it before adding, so a repeated initialization
    /// still holds a single manager.
    /// </summary>
    private readonly List<ISocketManager> socketManagers = new List<ISocketManager>();
    private List<IMessageHandler>? handlers;
    private ITimer? timer;
    /// <summary>
    /// Set by StopProcessing; once true, incoming messages are no longer dispatched to plugins.
    /// </summary>
    private bool stopMessageReceived;
    private IMessageHandler? defaultHandler;
    private ILog? log;
    private bool IsInitialized = false;
    private IDllHelper? dllHelper;
    private ITimer? initializeTimer;
    private IMessageHandler? defaultMessageHandler;
    /// <summary>
    /// Background handler tasks. Every access is under tasksLockObject, because message callbacks
    /// add to the list while the prune timer replaces it.
    /// </summary>
    private List<Task> tasks = new List<Task>();
    private object tasksLockObject = new object();
    /// <summary>
    /// Guards the second IsInitialized check so that only one thread runs startup.
    /// </summary>
    private readonly object lockObject = new object();

    public DataServicesSocket()
    {
        InitialSetup();
    }

    private void InitialSetup()
    {
        log = GetLogger();
        defaultHandler = new LogFailureHandler();
    }

    public void StartProcessing()
    {
        log?.Info("Start Socket Service Processing");
        if (GetSharedHelper().IsServerMachine())
        {
            HandleInitialization();
        }
        else
        {
            log?.Error("This service can only be run on the server machine");
        }
    }

    public void StopProcessing()
    {
        // The flag is set first so that messages arriving during shutdown do not start new handler
        // tasks.
        stopMessageReceived = true;
        StopInitializerTimer();
        StopManageTimer();
        StopSocketManagers();
        lock (tasksLockObject)
        {
            // Waits at most 60 seconds for running handlers. While the lock is held, a message
            // callback that tries to add a task has to wait.
            Task.WaitAll(tasks.ToArray(), 60000);
        }
    }
    
    private void HandleInitialization()
    {
        try
        {
            InitializeStartup();
        }
        catch (Exception e)
        {
            log?.Info("Exception: Pausing to try starting DB again", e);
            // The retry timer fires after 60 seconds; its handler stops it and calls back here, so
            // retries repeat each minute until startup succeeds.
            GetInitializeTimer().Start();
        }
    }

    private void StopInitializerTimer()
    {
        if (initializeTimer is not null)
        {
            initializeTimer.Stop();
            initializeTimer.TimerElapsed -= InitializeTimer_TimerElapsed;
        }
    }

    private void StopSocketManagers()
    {
        foreach (var manager in socketManagers)
        {
            manager.Stop();
        }
    }

    private void SocketManager_MessageReceived(object? sender, MessageReceivedEventArgs e)
    {
        var handled = false;
        var messageType = string.Empty;
        try
        {
            // The type is read from the serviceDataType node of the JSON body. A blank type means
            // nothing is dispatched and no default handling happens.
            messageType = JsonHelper.ExtractNode(e.MessageBody, "serviceDataType");
            log?.Info("Message received of type: " + messageType);
            if (!stopMessageReceived && !string.IsNullOrWhiteSpace(messageType))
            {
                // Only the first handler whose CanHandleType accepts the type runs; the break
                // skips any later matches.
                foreach (var handler in handlers!)
                {
                    if (!handler.CanHandleType(messageType))
                    {
                        continue;
                    }
                    log?.Info($"Message being handled by {handler.GetType()}");
                    lock (tasksLockObject)
                    {
                        // The handler runs off the callback thread and receives the body and the
                        // token source from the event.
                        var task = Task.Run(() => handler.Execute(e.MessageBody, e.GetToken));
                        task.ConfigureAwait(false);
                        tasks.Add(task);
                    }
                    handled = true;
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            log?.Fatal(ex.Message + ":" + ExceptionHelper.GetInnerExceptionMessage(ex));
        }

        // A non-blank type that stays unhandled goes to the default handler. This happens when no
        // plugin matched, when stopMessageReceived was set, or when dispatch threw before a task
        // started.
        if (!string.IsNullOrWhiteSpace(messageType) && !handled)
        {
            log?.Warn($"Message was not handled");
            GetDefaultMessageHandler().Execute(e.MessageBody, e.GetToken);
        }
        // Tells the raiser whether a plugin took the message.
        e.Handled = handled;
    }

    private void InitializeStartup()
    {
        // Checked once without the lock for the common case and again inside it, so concurrent
        // calls from the retry timer and StartProcessing start everything only once.
        if (IsInitialized)
        {
            log?.Info("Everything should be initialized. Returning");
            return;
        }
        lock (lockObject)
        {
            if (IsInitialized)
            {
                log?.Info("Everything should be initialized now. Returning");
                return;
            }
            // A failure throws, and HandleInitialization turns that into a one-minute retry.
            if (!GetDllHelper().InitDbAccess())
            {
                log?.Error("Unable to initialize DB.");
                throw new DatabaseException("Unable to initialize the database");
            }
            log?.Info("Db Initialized");

            if (GetSharedHelper().IsInTutorMode())
            {
                // Set in tutor mode, so later retries return without starting anything.
                IsInitialized = true;
                log?.Error("This service cannot be run in Tutor mode");
                return;
            }

            // The connection must exist before GetSocketManager and GetPlugins are called, because
            // both use it.
            connection = GetConnection();
            log?.Info("Connection established");

            var socketManager = GetSocketManager(EServicesUserType.DataSocket);
            socketManager.MessageReceived += SocketManager_MessageReceived;
            socketManagers.Clear();
            socketManagers.Add(socketManager);
            log?.Info("SocketManagers Created");
            
            // Handlers are loaded before the manager starts, so the list is set before the manager
            // logs in and messages can arrive.
            handlers = GetPlugins();
            log?.Info($"Plugins Loaded [{handlers?.Count}]");
            // Stopping first detaches any earlier timer, so the prune handler is not subscribed
            // twice.
            StopManageTimer();
            StartManageTimer();
            socketManagers.ForEach(m => m.Start());
            IsInitialized = true;
        }
    }

    protected virtual void StartManageTimer()
    {
        // Every 20 seconds, completed tasks are dropped from the list.
        timer = new TestableTimer { Interval = 20000 };
        timer.TimerElapsed += Timer_TimerElapsed;
        timer.Start();
    }

    protected void StopManageTimer()
    {
        if (timer is not null)
        {
            timer.Stop();
            timer.TimerElapsed -= Timer_TimerElapsed;
        }
    }
    
    private void Timer_TimerElapsed(object? sender, EventArgs e)
    {
        lock (tasksLockObject)
        {
            // Rebuilds the list, keeping only the tasks that have not completed.
            tasks = tasks.Where(t => !t.IsCompleted).ToList();
        }
    }

    protected virtual SharedHelper GetSharedHelper()
    {
        // Created on first use and reused afterward; the method is virtual so a subclass can
        // supply its own.
        return sharedHelper ?? (sharedHelper = new SharedHelper());
    }

    public virtual ILog GetLogger()
    {
        return Logging.MakeLogger<DataServicesSocket>();
    }

    public virtual IDllHelper GetDllHelper()
    {
        return dllHelper ?? (dllHelper = new SocketServiceDllHelper());
    }

    public virtual IGenerationConnection GetConnection()
    {
        return Manager.GetNewConnection();
    }

    protected virtual ITimer GetInitializeTimer()
    {
        if (initializeTimer is null)
        {
            // Created once and reused by every retry; the elapsed handler is attached only at
            // creation.
            initializeTimer = new TestableTimer();
            initializeTimer.TimerElapsed += InitializeTimer_TimerElapsed;
            initializeTimer.Interval = 60000;
        }
        return initializeTimer;
    }

    protected void InitializeTimer_TimerElapsed(object? sender, EventArgs e)
    {
        // The timer is stopped before retrying so the next tick cannot re-enter a slow attempt;
        // HandleInitialization starts it again if the attempt fails.
        GetInitializeTimer().Stop();
        HandleInitialization();
    }

    public virtual ISocketManager GetSocketManager(EServicesUserType typeKey)
    {
        // Each manager gets a DAO keyed to the user type over the shared connection, plus its own
        // timer.
        var manager = new SocketManager(new DataServicesConnectionDao(connection!, typeKey), new TestableTimer());
        log?.Info($"Manager[{(short)typeKey}] has been generated");
        return manager;
    }

    protected virtual List<IMessageHandler> GetPlugins()
    {
        // Loads the SocketMessage components registered for this machine name, instantiates each
        // one and keeps those whose instance is not null. An absent list gives an empty one.
        var components = PartnerComponentBaseRecord.GetComponentList<PartnerComponentRecord>(Environment.MachineName,
            EPartnerComponentType.SocketMessage, true, connection!);

        components?.ForEach(i => i.Instantiate());
        return components?.Where(c => c.Instance is not null)
                   .Select(i => i.Instance as IMessageHandler).ToList() 
               ?? new List<IMessageHandler>();
    }

    public virtual IMessageHandler GetDefaultMessageHandler()
    {
        // defaultHandler is set in the constructor, so this returns that LogFailureHandler.
        return defaultHandler ?? (defaultMessageHandler = new LogFailureHandler());
    }
}
