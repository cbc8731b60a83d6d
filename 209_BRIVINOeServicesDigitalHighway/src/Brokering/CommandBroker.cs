namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;

    using DigitalHighway.Commands.Model;
	using BRIVINO.eServices.DigitalHighway.Eventing;
    using BRIVINO.eServices.DigitalHighway.Interfaces;
    using BRIVINO.eServices.DigitalHighway.Logging;
    using BRIVINO.eServices.DigitalHighway.Model;
    using BRIVINO.eServices.DigitalHighway.Settings;
    using BRIVINO.eServices.DigitalHighway.Utilities;
    using System.Security;

    /// <summary>
    /// Service to allow other systems to route commands securely and efficiently.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CommandBroker : IBroker, IBrokerService
	{
        #region CommandBroker DATA

        /// <summary>
        /// Delegate used to allow clients to subscribe to brokered events.
        /// </summary>
		public event CommandBrokerSubscriptionEventHandler OnSubscriptionChange;

        private CommandBrokerIdentification identification;
        private CommandBrokerConfiguration configuration;
        private IServerCommunicator serverCommunicator;
        private CommandListManager availableCommands;
        private CommandRoutingListManager commandRoutingList;
        private CommandBrokerSecurity securityManager;
        private FileSystemWatcher availableCommandsWatcher;
        private BRIVINO.eServices.DigitalHighway.Eventing.RandomizedTimer heartbeatTimer = null;

        private Dictionary<string, CommandBrokerSubscription> commandEventSubscribers;
        private EventHandler<CommandEventArgs> onCommandEvent;

        private string HeartBeatCommandType = string.Empty;

        private readonly double DEFAULT_HEARTBEAT_INTERVAL = 300000; //5 min * 60 sec * 1000 millis
        private readonly double DEFAULT_HEARTBEAT_VARIANCE = .2; //20% heart beat variance

        //synchronization objects
        private object commandEventSubscribersMutex = new object();
        private object connectionStateMutex = new object();
        #endregion //CommandBroker DATA

        /// <summary>
        /// Event to allow consumers to register to receive any command event propogated to subscribers.
        /// </summary>
		public event EventHandler<CommandEventArgs> OnCommandEvent
		{
			add
			{
				EventHandler<CommandEventArgs> handler = onCommandEvent;
				EventHandler<CommandEventArgs> comparisonHandler;
				do 
				{
					comparisonHandler = handler;
					EventHandler<CommandEventArgs> combinedDelegate = (EventHandler<CommandEventArgs>)Delegate.Combine(comparisonHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref onCommandEvent, combinedDelegate, comparisonHandler);
				} while (handler != comparisonHandler);
			}

			remove
			{
				EventHandler<CommandEventArgs> handler = onCommandEvent;
				EventHandler<CommandEventArgs> comparisonHandler;
				do 
				{
					comparisonHandler = handler;
					EventHandler<CommandEventArgs> combinedDelegate = (EventHandler<CommandEventArgs>)Delegate.Remove(comparisonHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref onCommandEvent, combinedDelegate, comparisonHandler);
				} while (handler != comparisonHandler);
			}
		}

        /// <summary>
        /// The identifier for the broker.
        /// </summary>
        public string Id
        {
            get
            {
                if (configuration != null && !string.IsNullOrEmpty(configuration.Id))
                    return configuration.Id;
                return identification.Id;
            }
        }

        /// <summary>
        /// The URI for the broker service.
        /// </summary>
        public string Address
        {
            get
            {
                return identification.Address;
            }
            set
            {
                identification.Address = value;
            }
        }

        /// <summary>
        /// The name of the company the broker represents.
        /// </summary>
        public string IdentifyingName
        {
            get
            {
                return identification.IdentifyingName;
            }
        }

        /// <summary>
        /// The list of subscriber addresses serialized into a string.
        /// </summary>
        public string SubscriberAddresses
        {
            get
            {
                List<string> returnList = new List<string>();
                //lock the mutex                
                Logger.Info("SubscriberAddresses Property: Locking commandEventSubscribersMutex Mutex...");
                lock (commandEventSubscribersMutex)
                {
                    foreach (KeyValuePair<string, CommandBrokerSubscription> subscriber in commandEventSubscribers)
                        returnList.Add(Address + "." + subscriber.Value.Id);
                }
                Logger.Info("SubscriberAddress Property: Unlocking commandEventSubscribersMutex Mutex...");
                return Serialization.XmlSerialize<List<string>>(returnList);
            }
        }

        /// <summary>
        /// Returns the CommandBrokerSubscription in a list for the current running instance.
        /// </summary>
        public List<CommandBrokerSubscription> Subscribers
        {
            get
            {
                List<CommandBrokerSubscription> returnList = new List<CommandBrokerSubscription>();
                //lock the mutex                
                Logger.Info("Subscribers Property: Locking commandEventSubscribersMutex Mutex...");
                lock (commandEventSubscribersMutex)
                {
                    foreach (CommandBrokerSubscription subscriber in commandEventSubscribers.Values)
                        returnList.Add(subscriber);
                }
                Logger.Info("Subscribers Property: Unlocking commandEventSubscribersMutex Mutex...");
                return returnList;
            }
        }

        /// <summary>
        /// The configuration for the current running instace of the CommandBroker.
        /// </summary>
        public CommandBrokerConfiguration Configuration
        {
            get
            {
                return configuration;
            }
        }

        /// <summary>
        /// The communicator to use for data transport between the Broker and Server.
        /// </summary>
        public IServerCommunicator ServerCommunicator
        {
            get
            {
                return serverCommunicator;
            }
        }
        
        /// <summary>
        /// Security Manager for the Digital Highway.
        /// </summary>
        internal CommandBrokerSecurity SecurityManager
        {
            get
            {
                return securityManager;
            }
        }

        /// <summary>
        /// Determines if the broker is being run as a windows service.
        /// </summary>
        public bool IsWindowsServiceInstall
        {
            get
            {
                return identification.IsWindowsServiceInstall;
            }
        }

        /// <summary>
        /// Determines if the Broker should act as an observer only.
        /// </summary>
        public bool IsObserver
        {
            get
            {
                return identification.IsObserver;                
            }
        }

        /// <summary>
        /// Constructor for the CommandBroker.
        /// </summary>
        public CommandBroker()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for the CommandBroker.
        /// </summary>
        /// <param name="serverCommunicator"></param>
        public CommandBroker(IServerCommunicator serverCommunicator) 
        {
            this.serverCommunicator = serverCommunicator;
            Initialize();
        }

        /// <summary>
        /// Handles when the AvailableCommands.xml file is updated to reload the commands.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void availableCommandsWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            Logger.Info("AvailableCommands.xml modified, reloading commands...");
            LoadCommands();
            Logger.Info("Loaded " + availableCommands.Count);
        }

        /// <summary>
        /// Handles when the heartbeatTimer fires to check connections to with parent and children where needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void heartbeatTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)        
        {
            try
            {
                heartbeatTimer.Stop();
                Logger.Info("HeartBeatTimer_Elapsed Method: Locking connectionStateMutex Mutex...");
                lock (connectionStateMutex)
                {
                    if (serverCommunicator.ConnectedState == DigitalHighwayConnectedState.Connected)
                    {
                        try
                        {
                            CheckParentConnection();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Parent check failed during the HeartBeat operation.", ex);
                        }
                        finally 
                        {
                            try
                            {
                                CheckChildConnections();
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Child check failed during the HeartBeat operation.", ex);
                            }
                        }
                    }
                }
                Logger.Info("HeartBeatTimer_Elapsed Method: Unlocking connectionStateMutex Mutex...");
            }
            catch (Exception ex)
            {
                Logger.Error("Heart Beat thread encountered an exception.", ex);
            }
            finally
            {
                heartbeatTimer.Start();
            }            
        }

        /// <summary>
        /// Initializes the broker and its structures before use.
        /// </summary>
        private void Initialize()
        {
            Logger.Info("Initializing Command Broker...");
            InitializeStorage();
            InitializeCommunications();
            InitializeSecurity();
            InitializeAvailableCommandsWatcher();
            InitializeHeartBeat();
            InitializeCommandRoutingListManager();
            Logger.Info("Command Broker initialized.");
        }

        private void InitializeCommandRoutingListManager()
        {
            //get the full file path to CommandRoutingSettings.XML
            string commandRoutingSettingsFileName = "CommandRoutingSettings.XML";
            string commandRoutingSettingsFilePath = string.Empty;

            if (Assembly.GetEntryAssembly() != null)
            {
                commandRoutingSettingsFilePath =
                    System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + commandRoutingSettingsFileName;
            }
            else
            {
                commandRoutingSettingsFilePath =
                    System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + commandRoutingSettingsFileName;
            }

            commandRoutingList = new CommandRoutingListManager(commandRoutingSettingsFilePath);
        }

        /// <summary>
        /// Initializes the communication mechanism between other Digital Highway components.
        /// </summary>
        private void InitializeCommunications()
        {
            if(serverCommunicator == null)
                serverCommunicator = new CommandBrokerClient(this);
        }

        /// <summary>
        /// Initializes the security mechanisms for the Digital Highway.
        /// </summary>
        private void InitializeSecurity()
        {
            securityManager = new CommandBrokerSecurity();
        }

        /// <summary>
        /// Initializes storage for runtime.
        /// </summary>
        private void InitializeStorage()
        {
            identification = new CommandBrokerIdentification();
            commandEventSubscribers = new Dictionary<string, CommandBrokerSubscription>();
        }

        /// <summary>
        /// Initializes the AvailableCommands.xml watcher.
        /// </summary>
        private void InitializeAvailableCommandsWatcher()
        {
            availableCommandsWatcher = new FileSystemWatcher();
            availableCommandsWatcher.EnableRaisingEvents = false;
            availableCommandsWatcher.Changed += new FileSystemEventHandler(availableCommandsWatcher_Changed);
        }

        /// <summary>
        /// Initializes the heartbeat system and settings.
        /// </summary>
        private void InitializeHeartBeat()
        {            
            heartbeatTimer = new BRIVINO.eServices.DigitalHighway.Eventing.RandomizedTimer(30000); //set a default to 30000 in case it is not set in the settings file.
            string heartbeatSettingsFile = string.Empty;

            if (Assembly.GetEntryAssembly() != null)
            {
                heartbeatSettingsFile =
                    System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + "HeartBeatCommandSettings.xml";
            }
            
            if (File.Exists(heartbeatSettingsFile))
            {
                HeartBeatCommandSettings settings = new HeartBeatCommandSettings(heartbeatSettingsFile, StorageType.Standard);
                HeartBeatCommandType = settings.HeartBeatCommandType;

                try
                {
                    heartbeatTimer.Interval = Convert.ToInt32( settings.HeartBeatTickCount );
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to set the HeartBeatTick setting from " + heartbeatSettingsFile +
                                 "\r\n Loading the default setting of: " + DEFAULT_HEARTBEAT_INTERVAL, ex);
                    heartbeatTimer.Interval = DEFAULT_HEARTBEAT_INTERVAL;
                }

                try
                {
                    heartbeatTimer.Variance = Convert.ToDouble(settings.HeartBeatVariance);
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to set the HeartBeatVariance setting from " + heartbeatSettingsFile +
                                 "\r\n Loading the default setting of: " + DEFAULT_HEARTBEAT_VARIANCE, ex);
                    heartbeatTimer.Variance = DEFAULT_HEARTBEAT_VARIANCE;
                }
            }
            else
            {
                Logger.Warn("HeartBeatCommandSettings.XML could not be found.  Initializing heart beat with defaults.");
                HeartBeatCommandType = "BRIVINO.eServices.DigitalHighway.Commands." +
                                       "HeartBeat, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, " +
                                       "PublicKeyToken=c99984fdbc439680";
                heartbeatTimer.Interval = DEFAULT_HEARTBEAT_INTERVAL;
                heartbeatTimer.Variance = DEFAULT_HEARTBEAT_VARIANCE;

            }
            heartbeatTimer.Elapsed += new System.Timers.ElapsedEventHandler(heartbeatTimer_Elapsed);
            heartbeatTimer.AutoReset = false; //set to false to prevent code re-entrancy issues.
            heartbeatTimer.Start();
        }
        #region Client Commands

        /// <summary>
        /// Executes a command at the Broker level.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
        /// <returns>A CommandResponse object serialized into an XML string.</returns>
        public string ExecuteSecureCommand(string command)
        {
            Logger.Info("Entering CommandBroker.ExecuteSecureCommand()...");
            string returnValue = ExecuteCommand( securityManager.DecryptCommandRequest(command) );            
            Logger.Info("Exiting CommandBroker.ExecuteSecureCommand()...");
            return securityManager.EncryptCommandRequest(returnValue);
        }

        /// <summary>
        /// Executes a command at the Broker level.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
        /// <returns>A CommandResponse object serialized into an XML string.</returns>
        public string ExecuteCommand(string command)
        {
            if(command.Contains("BRIVINO.eServices.Powerpay.AsyncCommands.AsyncSubmitToESelectPlus"))
            {            
                Logger.Info("Entering CommandBroker.ExecuteCommand()...\r\n" +
                    "Command 'BRIVINO.eServices.Powerpay.AsyncCommands.AsyncSubmitToESelectPlus' is being executed.");
            }
            else 
            {
                Logger.Info("Entering CommandBroker.ExecuteCommand()...\r\n" + command);
            }
            string response = string.Empty;
            CommandRequest commandRequest = null;

            try
            {
                Logger.Info("Deserializing Command Request...");
                
                //parse the command
                commandRequest = Serialization.XmlDeserialize<CommandRequest>(command);
                
                //determine if the command should be handled locally or routed up or a child branch.
                //if the command was not sent to this broker, then route it up or down, otherwise execute
                //the command locally.
                if (commandRequest.TargetBrokerAddress == string.Empty)
                {                    
                    response = ExecuteLocallyOrRouteUp(commandRequest);
                    Logger.Info("Command Response from ExecuteLocallyOrRouteUp returned: \r\n" + response);
                    return response;
                }
                else if (commandRequest.TargetBrokerAddress == Address)
                {
                    response = ExecuteLocally(commandRequest);
                    Logger.Info("Command Response from ExecuteLocally returned: \r\n" + response);
                    return response;
                }
                else
                {
                    response = RouteToTargetBroker(commandRequest);
                    Logger.Info("Command Response from RouteToTargetBroker returned: \r\n" + response);
                    return response;
                }             
            }
            catch (Exception ex)
            {
                Logger.Error("Error while attempting to route command.\r\n" + command, ex);
                CommandResponse error = new CommandResponse();
                error.Result = "Error while attempting to route command: " + ex.Message;
                error.Status = CommandResponseStatus.RoutingError;
                if(commandRequest != null)
                    error.TransactionId = commandRequest.TransactionId;
                return Serialization.XmlSerialize<CommandResponse>(error);
            }
        }

        /// <summary>
        /// Executes an event and distributes to all subscribers.
        /// </summary>
        /// <param name="command">The command to be executed as an event.</param>
        public void ExecuteEvent(string command)
        {
            try
            {
                Logger.Info("Entering CommandBroker.ExecuteEvent()...");

                //if there is a handler, honor the events
                if (onCommandEvent != null)
                    onCommandEvent(this, new CommandEventArgs(command));

                Logger.Info("Exiting CommandBroker.ExecuteEvent()...");
            }
            catch (Exception ex)
            {
                Logger.Error("Error while attempting to execute even with the following payload: " + command, ex);
            }
        }

        /// <summary>
        /// Connects to the Digital Highway at the parent level.
        /// </summary>
        /// <param name="configuration">The configuration for the command broker.</param>
        /// <param name="developerLicenseKey">Developer license key for Digital Highway authorization.</param>
        /// <returns>KeyValidationStatus</returns>
        public KeyValidationStatus ConnectToDigitalHighway(
            CommandBrokerConfiguration configuration, string developerLicenseKey)
        {
            Logger.Info("ConnectToDigitalHighway Method: Locking connectionStateMutex Mutex...");
            KeyValidationStatus returnStatus = KeyValidationStatus.Error;
            lock (connectionStateMutex)
            {
                ConnectToDigitalHighway(configuration);
                returnStatus = ValidateDeveloperLicenseKey(developerLicenseKey);
                
                if (serverCommunicator.ConnectedState == DigitalHighwayConnectedState.Connected && 
                    returnStatus != KeyValidationStatus.Valid)
                {
                    if (returnStatus == KeyValidationStatus.Invalid)
                    {
                        Logger.Warn("Invalid License Key while attempting to connect to the Digital Highway.");
                    }

                    if (returnStatus == KeyValidationStatus.Error)
                    {
                        Logger.Warn("Error while attempting to validate License Key.");
                    }

                    DisconnectFromDigitalHighway();
                }
            }
            Logger.Info("ConnectToDigitalHighway Method: Unlocking connectionStateMutex Mutex...");
            return returnStatus;
        }

        /// <summary>
        /// Disconnects from the Digital HighwayDigital Highway at the parent level.
        /// </summary>        
        public void DisconnectFromDigitalHighway()
        {
            Logger.Info("DisconnectFromDigitalHighway Method: Locking connectionStateMutex Mutex...");
            lock (connectionStateMutex)
            {
                Logger.Info("Disconnecting From Digital Highway.");
                serverCommunicator.UnsubscribeToServer();
                Logger.Info("Disconnected From Digital Highway.");
            }
            Logger.Info("DisconnectFromDigitalHighway Method: Unlocking connectionStateMutex Mutex...");
        }

        #region CommandEvent Subscription Management
        /// <summary>
        /// Subscribes to the command events being exectuted locally for the broker instance.
        /// </summary>
        /// <param name="id">Identifier to use for the subscriber.</param>
        /// <param name="identifyingName">Identifying name/company for the subscribeer.</param>
        /// <param name="authenticationToken">Authentication token to use for subscribers.</param>
        /// <returns></returns>
        public string SubscribeForCommandEvents(string id, string identifyingName, string authenticationToken)
        {
            if (!securityManager.ValidAuthenticationToken(authenticationToken))
                throw new SecurityException("Invalid authentication token provided.");

            try
            {
                Logger.Info("Broker subscription from " + id);

                //setup the subscriber record
                CommandBrokerSubscription subscriber = new CommandBrokerSubscription();
                subscriber.Broker = OperationContext.Current.GetCallbackChannel<IBrokerServiceCallback>();
                subscriber.CompanyName = identifyingName;
                subscriber.Id = id;

                //lock the mutex                
                Logger.Info("SubscribeForCommandEvents Method: Locking commandEventSubscribersMutex Mutex...");
                lock (commandEventSubscribersMutex)
                {
                    if (commandEventSubscribers.ContainsKey(id))
                        commandEventSubscribers.Remove(id);
                    
                    commandEventSubscribers.Add(id, subscriber);
                }
                Logger.Info("SubscribeForCommandEvents Method: Unlocking commandEventSubscribersMutex Mutex...");

                //raise the event for subscription changes
                if (OnSubscriptionChange != null)
                    OnSubscriptionChange(this, SubscriberAddresses);
            }
            catch (Exception ex)
            {
                Logger.Error("Error encountered while client: " + id + " was subscribing.", ex);
            }
            return identification.Address + "." + id;
        }

        /// <summary>
        /// Removes all command event subscriptions for the provided id.
        /// </summary>
        /// <param name="id">The id of the commandEventSubscription to remove.</param>
        public void UnsubscribeForCommandEvents(string id)
        {
            try
            {
                Logger.Info("Broker un-subscribe from " + id);

                Logger.Info("UnsubscribeForCommandEvents Method: Locking commandEventSubscribersMutex Mutex...");
                lock (commandEventSubscribersMutex)
                {
                    commandEventSubscribers.Remove(id);
                }
                Logger.Info("UnsubscribeForCommandEvents Method: Unlocking commandEventSubscribersMutex Mutex...");

                //raise the event for subscription changes
                if (OnSubscriptionChange != null)
                    OnSubscriptionChange(this, SubscriberAddresses);
            }
            catch (Exception ex)
            {
                Logger.Error("Error encountered while client: " + id + " was unsubscribing.", ex);
            }
        }
        #endregion //CommandEvent Subscription Management

        #endregion //Client Commands

        #region Command Execution Routers & Helpers

        /// <summary>
        /// Executes a command locally if there are any commands available to validate and execute.  If not, routes it upstream.
        /// </summary>
        /// <param name="commandRequest">The validated command to execute locally.</param>
        /// <returns>The result of the command link execution.</returns>
        private string ExecuteLocallyOrRouteUp(CommandRequest commandRequest)
        {
            Logger.Info("Entering CommandBroker.ExecuteLocallyOrRouteUp()...");
            CommandInterpreter interpreter = new CommandInterpreter(availableCommands);
            string result = string.Empty;

            //perform the redirect if this broker was a configured as a redirect.
            if (RedirectCommand(commandRequest))
            {
                Logger.Info("Redirecting command to target broker address: " + commandRequest.TargetBrokerAddress);
                return RouteToTargetBroker(commandRequest);
            }

            try
            {
                interpreter.InitializeCommand(commandRequest);
                result = interpreter.ExecuteCommandRequest(this);
                Logger.Info("Execute Command Called:  Executing command locally [" + commandRequest + "]");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return RouteUp(commandRequest);
            }
            finally
            {
                Logger.Info("Exiting CommandBroker.ExecuteLocallyOrRouteUp()...");
            }
        }

        /// <summary>
        /// Executes a command locally.
        /// </summary>
        /// <param name="commandRequest">The validated command to execute locally.</param>
        /// <returns>The result of the command link execution.</returns>
        private string ExecuteLocally(CommandRequest commandRequest)
        {
            Logger.Info("Entering CommandBroker.ExecuteLocally()...");
            CommandInterpreter interpreter = new CommandInterpreter(availableCommands);
            string result = string.Empty;

            //perform the redirect if this broker was a configured as a redirect.
            if (RedirectCommand(commandRequest))
            {
                Logger.Info("Redirecting command to target broker address: " + commandRequest.TargetBrokerAddress);
                return RouteToTargetBroker(commandRequest);
            }

            try
            {
                interpreter.InitializeCommand(commandRequest);
                result = interpreter.ExecuteCommandRequest(this);
                Logger.Info("Execute Command Called:  Executing command locally [" + commandRequest + "]");
                return result;
            }
            catch 
            {
                string errorMessage = "Command Execution Error: Command [" + commandRequest +
                    "] did not exist on Target Broker [" + Address + "]";
                Logger.Error("Execute Command Called:  " + errorMessage);
                return ReturnErrorResponse(errorMessage, 
                    CommandResponseStatus.GeneralError, commandRequest.TransactionId);
            }
            finally
            {
                Logger.Info("Exiting CommandBroker.ExecuteLocally()...");
            }
        }

        /// <summary>
        /// Determines if this command should be redirect and replaces the target broker guid is the case.
        /// </summary>
        /// <param name="commandRequest">The command request object to determine redirect for.</param>
        /// <returns>True - if a matching command was found; otherwise, false.</returns>
        private bool RedirectCommand(CommandRequest commandRequest)
        {
            if (commandRoutingList.CommandRoutingExists(commandRequest.Type))
            {
                commandRequest.TargetBrokerAddress = commandRoutingList.GetCommandRoutingTargetBrokerAddress(commandRequest.Type);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Routes the command to a targeted subordinate sub broker.
        /// </summary>
        /// <param name="commandRequest">The command request with a target broker guid.</param>
        /// <returns>The result of the call to the subsequent broker.</returns>
        private string RouteToTargetBroker(CommandRequest commandRequest)
        {
            Logger.Info("Entering CommandBroker.RouteToTargetBroker()...");
            //determine which sub broker this command should go to
            if (commandRequest.TargetBrokerAddress.Contains(Address))
            {
                //try to find a sub addr in the mapping.                
                Logger.Info("RouteToTargetBroker Method: Locking commandEventSubscribersMutex Mutex...");
                IBrokerServiceCallback command = null;
                lock(commandEventSubscribersMutex)
                {
                    foreach (KeyValuePair<string, CommandBrokerSubscription> subscription 
                        in commandEventSubscribers)
                    {
                        if (commandRequest.TargetBrokerAddress.Contains(subscription.Value.Id))
                        {
                            command = subscription.Value.Broker;
                            break;
                        }
                    }
                }
                
                if (command != null)
                {
                    Logger.Info("Execute Command Called:  Routing command downstream to " + 
                        commandRequest.TargetBrokerAddress);
                    return securityManager.DecryptCommandRequest(
                            command.ExecuteCommandOnClient(securityManager.EncryptCommandRequest(commandRequest))
                            );
                }
                else 
                {
                    Logger.Info("RouteToTargetBroker Method: Unlocking commandEventSubscribersMutex Mutex...");
                    return ReturnErrorResponse("Command Routing Error: Target Broker: [" +
                        commandRequest.TargetBrokerAddress + "] was not found as a child of [" +
                        Address + "]", CommandResponseStatus.RoutingError, commandRequest.TransactionId);
                }
            }
            else
            {
                return RouteUp(commandRequest);
            }
        }

        /// <summary>
        /// Sends a command to be routed to the parent or grandparent broker.
        /// </summary>
        /// <param name="commandRequest">The command to send to the Server.</param>
        /// <returns>The result of the command link execution.</returns>
        private string RouteUp(CommandRequest commandRequest)
        {
            Logger.Info("Entering CommandBroker.RouteUp()...");

            //make sure that we don't get in a bad connection state on the communication link
            //as well as verify if a connection needs to be established
            if(serverCommunicator != null && 
                serverCommunicator.ConnectedState == DigitalHighwayConnectedState.Connected &&
                serverCommunicator.ServerCommunicationState != CommunicationState.Opened &&
                serverCommunicator.HasParentEndpoint)
            {
                ConnectToDigitalHighway(configuration);
            }

            //used to track where components are and execute routing error checks
            bool connectionAttemptMade = false;
            string result = string.Empty;
            int initialCurrentConnectionTracker = serverCommunicator.CurrentAddressIndex;
            do
            {                
                if (serverCommunicator != null && serverCommunicator.ConnectedState == DigitalHighwayConnectedState.Connected 
                        && serverCommunicator.ServerCommunicationState == CommunicationState.Opened && serverCommunicator.HasParentEndpoint)
                {
                    Logger.Info("Execute Command Called:  Routing command upstream [" + commandRequest + "]");
                    result = serverCommunicator.ExecuteSecureCommand(commandRequest);                    
                    connectionAttemptMade = CheckForRoutingError(result, initialCurrentConnectionTracker);
                }
                else
                {
                    if (serverCommunicator.HasParentEndpoint)
                    {
                        string errorMessage = "Command Routing Error: Communication to a parent broker is not available at this time.";
                        result = ReturnErrorResponse(errorMessage, CommandResponseStatus.RoutingError, commandRequest.TransactionId);
                    }
                    else
                    {
                        Logger.Warn("Could not execute the command " + commandRequest.Type + " " + commandRequest.TargetBrokerAddress);
                        string errorMessage = "Command execution error, command could not be executed at this location.";
                        result = ReturnErrorResponse(errorMessage, CommandResponseStatus.GeneralError, commandRequest.TransactionId);
                    }
                    connectionAttemptMade = false;
                }
            } while(connectionAttemptMade);
            return result;
        }

        /// <summary>
        /// Determines if the command execution resulted in a routing error and decides the appropriate action.
        /// </summary>
        /// <param name="result">The serialized command response to check for routing errors.</param>
        /// <param name="initialParentAddressIndex">The parent address index in use before routing began.</param>
        /// <returns>true if routing error is noted; otherwise, false.</returns>
        private bool CheckForRoutingError(string result, int initialParentAddressIndex)
        {
            bool connectionAttemptMade = false;
            CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(result);
            Logger.Info("Routing command upstream returned a status of: " + response.Status.ToString());
            //determine if more parent broker addresses are available and connect to the next.
            if (response.Status == CommandResponseStatus.RoutingError)
            {
                //if it's not a general error, then we need to determine whether to connect to the next parent 
                //or connect to the original and throw the exception downstream.
                //general error means that we were appropriately routed to the right server, but the target
                //command object is not available at that broker level.  if this is the case, just throw this error
                //back downstream instead of connecting to the next parent.                
                if (serverCommunicator.MoreParentsAvailable(initialParentAddressIndex))
                    connectionAttemptMade = ConnectToNextParent(initialParentAddressIndex);
                else //no more connections and no luck, kick it back downstream.
                    connectionAttemptMade = ConnectToOriginalParent(initialParentAddressIndex);
            }
            return connectionAttemptMade;            
        }

        /// <summary>
        /// Connects to the original parent, and sets the return to false to report command error downstream.
        /// </summary>
        /// <param name="initialParentAddressIndex"></param>
        /// <returns></returns>
        private bool ConnectToOriginalParent(int initialParentAddressIndex)
        {
            ConnectToSpecificParent(initialParentAddressIndex);
            return false;
        }

        /// <summary>
        /// Connects to the next parent
        /// </summary>
        /// <param name="initialParentAddressIndex"></param>
        /// <returns></returns>
        private bool ConnectToNextParent(int initialParentAddressIndex)
        {
            serverCommunicator.CurrentAddressIndex = serverCommunicator.GetNextAddressIndex(initialParentAddressIndex);
            if (configuration.ClientEndpointAddresses.Count > serverCommunicator.CurrentAddressIndex
                && serverCommunicator.CurrentAddressIndex >= 0)
                Logger.Info("Connecting to the next parent broker: " +
                    configuration.ClientEndpointAddresses[serverCommunicator.CurrentAddressIndex]);
            ConnectToDigitalHighway(configuration);

            if (serverCommunicator.CurrentAddressIndex != initialParentAddressIndex)
                return true;
            return false;
        }

        /// <summary>
        /// Reconnects all client connections.
        /// </summary>
        private void RefreshSubscriberConnections()
        {
            Logger.Info("Entering CommandBroker.RefreshSubscriberConnections()...");
            Logger.Info("RefreshSubscriberConnections Method: Locking commandEventSubscribersMutex Mutex...");
            List<CommandBrokerSubscription> currentSubscriptions = new List<CommandBrokerSubscription>();
            lock (commandEventSubscribersMutex)
            {
                //gather all of the current subscriptions in to a temporary list to work with briefly outside the mutex lock. 
                //we need to do this so any re-connects don't encounter a mutex collision.
                foreach (KeyValuePair<string, CommandBrokerSubscription> subscriber in commandEventSubscribers)
                {
                    currentSubscriptions.Add(subscriber.Value);
                }
            }

            foreach (CommandBrokerSubscription subscriber in currentSubscriptions)
            {
                Logger.Info("Refreshing Subscriber ID:  " + subscriber.Id);
                subscriber.Broker.RefreshConnection();
            }
            Logger.Info("RefreshSubscriberConnections Method: Unlocking commandEventSubscribersMutex Mutex...");
            Logger.Info("Exiting CommandBroker.RefreshSubscriberConnections()...");
        }

        /// <summary>
        /// Handles the creation of COmmandResponse objects for cases where the originator of the command request would
        /// not know what has gone wrong without a response.
        /// </summary>
        /// <param name="errorMessage">The message to display relating to what went wrong.</param>
        /// <param name="status">The status of the command to reply with.</param>
        /// <param name="transactionId">The transaction id of the originating command request.</param>
        /// <returns>A serialized string of CommandResponse type.</returns>
        private string ReturnErrorResponse(string errorMessage, CommandResponseStatus status, string transactionId)
        {
            Logger.Error(errorMessage);
            return Serialization.XmlSerialize<CommandResponse>(
                new CommandResponse() { Type = "", Result = errorMessage, Status = status, TransactionId = transactionId }
                );
        }

        #endregion //Command Execution and Routing Pipeline
        #region Misc. Command Broker Message Handling
        private void LoadCommands()
        {
            availableCommands = new CommandListManager();

            try
            {
                string settingsFile = string.Empty;
                try
                {
                    //if the configuration file is not specified or the directory is not specifed, then use the local directory for the settings.
                    //this logic is really only in place to handle legacy running scenarios and mainly should be used as backup.
                    settingsFile = string.Empty;
                    if (configuration == null || configuration.AvailableCommandsDirectory == string.Empty)
                        settingsFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "AvailableCommands.xml");
                    else
                        settingsFile = Path.Combine(configuration.AvailableCommandsDirectory, "AvailableCommands.xml");

                    CommandSettings commandSettings = new CommandSettings(settingsFile, StorageType.Standard);

                    CommandList commands = commandSettings.Commands;
                    for (int i = 0; i < commands.Count; i++)
                    {
                        try
                        {
                            availableCommands.AddCommand(commands.GetCommand(i));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Command (" + commands.GetCommand(i) + ") was not loaded.", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to load the AvaliableCommands.xml file located at: " + settingsFile, ex);
                }

                //add the core functionality commands/features that are part of the Digital Highway
                List<string> defaultCommands = GetDefaultCommands();
                for (int i = 0; i < defaultCommands.Count; i++)
                {
                    try
                    {
                        availableCommands.AddCommand(defaultCommands[i]);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Command (" + defaultCommands[i] + ") was not loaded.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to load the Command List.", ex);
            }
        }

        /// <summary>
        /// Retrieves commands implemented by the Digital Highway framework.
        /// </summary>
        /// <returns>A list of commands that are embedded objects withing the product DLL.</returns>
        private List<string> GetDefaultCommands()
        {
            List<string> defaultCommands = new List<string>();
            Assembly assem = Assembly.GetExecutingAssembly();
            foreach (Type type in assem.GetTypes())
            {
                if (type.Namespace == "BRIVINO.eServices.DigitalHighway.Commands")
                    defaultCommands.Add(type.AssemblyQualifiedName);
            }
            return defaultCommands;
        }

        /// <summary>
        /// Sets the filter for the AvailableCommands.xml file.
        /// </summary>
        private void SetAvailableCommandsWatcherFilter()
        {
            try
            {
                if (configuration == null || configuration.AvailableCommandsDirectory == string.Empty)
                {
                    availableCommandsWatcher.Path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    availableCommandsWatcher.Filter = "AvailableCommands.xml";
                }
                else
                {
                    availableCommandsWatcher.Path = configuration.AvailableCommandsDirectory;
                    availableCommandsWatcher.Filter = "AvailableCommands.xml";
                }
                availableCommandsWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);           
            }
        }
        #endregion //Misc. Command Broker Message Handling

        #region Heart Beat Handling

        /// <summary>
        /// Checks to ensure that the server communicator is connected to its parent.
        /// </summary>
        private void CheckParentConnection()
        {
            if (serverCommunicator.HasParentEndpoint)
            {                
                HeartBeatResponse heartBeatResponse = null;

                CommandRequest heartBeatCommand = new CommandRequest();
                heartBeatCommand.Type = HeartBeatCommandType;
                heartBeatCommand.Parameters = Id;
                heartBeatCommand.TargetBrokerAddress = GetParentAddress();

                string serializedCommandResponse = ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(heartBeatCommand));

                CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(serializedCommandResponse);
                if (response.Status == CommandResponseStatus.Success)
                    heartBeatResponse = Serialization.XmlDeserialize<HeartBeatResponse>(response.Result);

                if (response.Status != CommandResponseStatus.Success)
                {
                    //if we cannot talk to our parent, then just try to reconnect upstream.
                    ConnectToDigitalHighway(configuration);
                }
                else if ((int)response.Status == 0 && !heartBeatResponse.Registered)
                {
                    //if we think we are registered but are not, we need to reconnect and re-register for events.
                    ConnectToDigitalHighway(configuration);
                }
            }
        }

        /// <summary>
        /// Checks to ensure that the server communicator's children are still connected, and removes them
        /// from the subscribers list if not.
        /// </summary>
        private void CheckChildConnections()
        {            
            bool subscribersChanged = false; //indicates if subscribers list changed and needs to be re-serialize and passed out via event.

            //setup a list of the children to heart beat            
            List<CommandRequest> heartBeatRequests = new List<CommandRequest>();
            Logger.Info("CheckChildConnections Method: Locking commandEventSubscribersMutex Mutex...");
            lock (commandEventSubscribersMutex)
            {                
                for (int i = commandEventSubscribers.Count - 1; i >= 0; i--)
                {
                    KeyValuePair<string, CommandBrokerSubscription> subscriber = commandEventSubscribers.ElementAt(i);                        
                    CommandRequest heartBeatCommand = new CommandRequest();
                    heartBeatCommand.Type = HeartBeatCommandType;
                    heartBeatCommand.Parameters = Id;
                    heartBeatCommand.TargetBrokerAddress = Address + "." + subscriber.Key;
                    heartBeatRequests.Add(heartBeatCommand);
                }
            }
            Logger.Info("CheckChildConnections Method: Unlocking commandEventSubscribersMutex Mutex...");

            //loop through the list and check the children
            foreach (CommandRequest heartBeatRequest in heartBeatRequests)
            {                
                Logger.Info("Checking HeartBeat for [" + heartBeatRequest.TargetBrokerAddress + "] " + 
                    (heartBeatRequests.Count - 1 - heartBeatRequests.IndexOf(heartBeatRequest)) + " remaining to check.");
                string serializedCommandResponse = ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(heartBeatRequest));

                CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(serializedCommandResponse);

                //if the subcribed is not available on heart beat, then remove the subscriber from the list.
                if (response.Status != CommandResponseStatus.Success)
                {
                    lock (commandEventSubscribersMutex)
                    {
                        commandEventSubscribers.Remove(heartBeatRequest.TargetBrokerAddress.Replace(Address + ".", ""));
                    }

                    Logger.Warn("Broker Address: " + heartBeatRequest.TargetBrokerAddress + 
                                " did not respond to HeartBeat.  Removing from subscribers list.");
                    subscribersChanged = true;
                }
            }

            //if the subscribers list has changed, then raise the event
            if (subscribersChanged && this.OnSubscriptionChange != null)
            {
                OnSubscriptionChange(this, SubscriberAddresses);
            }
        }

        /// <summary>
        /// retrieves this brokers parent address.
        /// </summary>
        /// <returns></returns>
        private string GetParentAddress()
        {
            int lastDelimiter = Address.LastIndexOf('.');
            if (lastDelimiter < 0)
                return Address;
            else
                return Address.Substring(0, lastDelimiter);
        }

        /// <summary>
        /// Connects to a specific parent via the index from the client endpoint addresses from the configuration.
        /// </summary>
        /// <param name="parentAddressIndex">The index to use for the connection.</param>
        internal void ConnectToSpecificParent(int parentAddressIndex)
        {
            if (serverCommunicator.CurrentAddressIndex != parentAddressIndex)
            {
                Logger.Info("Connecting to the original parent for this broker.");
                serverCommunicator.CurrentAddressIndex = parentAddressIndex;
                ConnectToDigitalHighway(configuration);
            }
            else
            {
                Logger.Info("Currently connected to specified parent, skipping re-connect routine.");
            }
        }
        #endregion //Heart Beat Handling

        #region Digital Highway Internal Connection Management

        /// <summary>
        /// Connects to a parent Digital Highway instance.
        /// </summary>
        /// <param name="configuration">The configuration to setup the server command.</param>
        internal void ConnectToDigitalHighway(CommandBrokerConfiguration configuration)
        {
            Logger.Info("Internal ConnectToDigitalHighway Method: Locking connectionStateMutex Mutex...");
            lock (connectionStateMutex)
            {
                Logger.Info("Connecting to Digital Highway...");

                Logger.Info("Setting configuration...");
                this.configuration = configuration;

                Logger.Info("Loading available commands...");
                LoadCommands();
                Logger.Info("Loaded " + availableCommands.Count);

                SetAvailableCommandsWatcherFilter();

                Logger.Info("Subscribing via proxy client...");
                serverCommunicator.SubscribeToServer();

                Logger.Info("Connected to Digital Highway.");

                RefreshSubscriberConnections();
            }
            Logger.Info("Internal ConnectToDigitalHighway Method: Unlocking connectionStateMutex Mutex...");
        }

        /// <summary>
        /// Gets a key validation status for the license key provided.
        /// </summary>
        /// <param name="licenseKey">The license key to check validation status for.</param>
        /// <returns>A key validation status for the license key provided.</returns>
        private KeyValidationStatus ValidateDeveloperLicenseKey(string licenseKey)
        {
            //construct an internal command
            CommandRequest request = new CommandRequest();

            //set the command type            
            request.Type = "BRIVINO.eServices.DigitalHighway.DeveloperLicenses." +
                            "AuthenticateLicense, BRIVINO.eServices.DigitalHighway.DeveloperLicenses, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";


            //set the parameters
            request.Parameters = licenseKey;
            request.LicenseKey = licenseKey;

            //serialize the message and execute it locally
            string serializedRequest = Serialization.XmlSerialize<CommandRequest>(request);
            string serializedResponse = ExecuteCommand(serializedRequest);

            //deserialize the response object
            CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(serializedResponse);            
          
            if (response.Result == "VALID")
            {
                return KeyValidationStatus.Valid;
            }
            else if (response.Result == "INVALID")
            {
                return KeyValidationStatus.Invalid;
            }
            else
            {
                return KeyValidationStatus.Error;
            }
        }

        /// <summary>
        /// Gets the root broker address of the current broker.
        /// </summary>
        /// <returns>Returns the root address of the broker</returns>
        private string GetRootAddress()
        { 
            string[] brokerAddress = Address.Split(new char[]{'.'}, StringSplitOptions.RemoveEmptyEntries);
            return brokerAddress[0];
        }
        #endregion //Digital Highway Internal Connection Management
    }
}
