/*
 * Connects the local CommandBroker to a parent broker through a WCF duplex proxy, runs secure
 * commands on that parent, and reports timings to a connection agent so it can move to a faster
 * parent. SubscribeToServer builds a callback context, then walks the configured endpoint
 * addresses starting at CurrentAddressIndex until a subscribe succeeds. The string the parent
 * returns becomes the broker's Address, and its parent part is saved to ParentAddressSettings;
 * when no parent answers, it is read back from there instead. ExecuteSecureCommand encrypts a
 * request, sends it through the current proxy, decrypts the reply and times the round trip. The
 * agent's events lead either to a speed test or to CommandBroker.ConnectToSpecificParent.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using BRIVINO.Common;
using BRIVINO.eServices.DigitalHighway.Connectivity;
using BRIVINO.eServices.DigitalHighway.Eventing;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    ///<summary>
    /// The invoker of the server's functions.
    ///</summary>
    public class CommandBrokerClient : IServerCommunicator
    {
        #region Fields (6)

        /// <summary>
        /// Set to Connected at the start of every SubscribeToServer, whether or not the subscribe
        /// then succeeds. Only the public UnsubscribeToServer sets it back to Disconnected.
        /// </summary>
        private DigitalHighwayConnectedState connectedState = DigitalHighwayConnectedState.Disconnected;
        /// <summary>
        /// Index into Configuration.ClientEndpointAddresses of the parent last subscribed to
        /// successfully. It seeds the next address search and names the parent that response times
        /// are credited to.
        /// </summary>
        private int currentAddressIndex = 0;

        private CommandBroker commandBroker;
        private ParentAddressSettings parentAddressSettings;
        /// <summary>
        /// Proxy to the current parent, null until the first subscribe builds it and replaced on
        /// every later subscribe.
        /// </summary>
        private BrokerServiceClient server;

        #endregion Fields

        #region Constructors (1)

        ///<summary>
        /// Creates a proxy to invoke functions of the Digital Highway server.
        ///</summary>
        ///<param name="commandBroker">The local command broker.</param>
        public CommandBrokerClient(CommandBroker commandBroker)
        {
            this.commandBroker = commandBroker;

            // A Windows service install keeps its parent address through the standard settings
            // location, an application under local AppData; both fall back to a temp folder.
            parentAddressSettings = commandBroker.IsWindowsServiceInstall? 
                ParentAddressSettings.CreateServerSettings() : ParentAddressSettings.CreateApplicationSettings();
        
            Agent = new ConnectionAgent(typeof (AverageConnectionEvaluator),
                                        typeof (AverageResponseEvaluator),
                                        typeof (ResponseEntry));

            // The agent drives reconnection through these events: it asks for a speed test, names
            // a better parent, or reports a change in its own state.
            Agent.ConnectToBetterParent += Agent_ConnectToBetterParent;
            Agent.FindBetterParent += Agent_FindBetterParent;
            Agent.ConnectionAgentStateChanged += Agent_ConnectionAgentStateChanged;
        }

        #endregion Constructors

        #region Properties (5)

        public IConnectionAgent Agent { get; private set; }

        /// <summary>
        /// Setting this from outside changes where the next subscribe starts searching and which
        /// parent timings are credited to.
        /// </summary>
        public int CurrentAddressIndex
        {
            get { return currentAddressIndex; }
            set { currentAddressIndex = value; }
        }

        /// <summary>
        /// True only when a proxy exists with a non-empty absolute address. Otherwise subscribe and
        /// unsubscribe skip the remote call and just log a warning.
        /// </summary>
        public bool HasParentEndpoint
        {
            get { return server != null &&
                         server.Endpoint.Address != null && 
                         server.Endpoint.Address.Uri.AbsoluteUri != string.Empty; }
        }

        public DigitalHighwayConnectedState ConnectedState
        {
            get { return connectedState; }
        }

        public CommunicationState ServerCommunicationState
        {
            // Reports Closed before any proxy has been built.
            get { return server != null ? server.State : CommunicationState.Closed; }
        }

        /// <summary>
        /// The local broker object.
        /// </summary>
        public CommandBroker Broker
        {
            // Replacing the broker also reselects the parent-address store, because the new broker
            // may differ in IsWindowsServiceInstall.
            set
            {
                commandBroker = value;

                parentAddressSettings = commandBroker.IsWindowsServiceInstall ?
                ParentAddressSettings.CreateServerSettings() : ParentAddressSettings.CreateApplicationSettings();
            }
        }

        #endregion Properties

        #region Methods (24)

        /// <summary>
        /// Creates the server proxy using the information in the config file.
        /// </summary>
        private void BuildServerProxyFromAppConfig(InstanceContext instanceContext)
        {
            // Takes the endpoint from the application config file; the callback handler travels in
            // the instance context.
            server = new BrokerServiceClient(instanceContext);
        }

        private void BuildServerProxyManually(InstanceContext instanceContext, int addressIndex)
        {
            // The configured address at addressIndex overrides the address of the
            // "DigitalHighwayClient" endpoint configuration.
            if (commandBroker.Configuration.ClientEndpointAddresses.Count > 0)
            {
                EndpointAddress address = new EndpointAddress(commandBroker.Configuration.ClientEndpointAddresses[addressIndex]);

                server = new BrokerServiceClient(instanceContext,
                                                 "DigitalHighwayClient", address);
            }
        }

        /// <summary>
        /// True when the broker carries a configuration with at least one endpoint address. Only
        /// then are addresses tried in turn; otherwise a single attempt uses the app config.
        /// </summary>
        private bool IsConfigurationProvidedProgramatically()
        {
            return commandBroker != null && commandBroker.Configuration != null &&
                   commandBroker.Configuration.ClientEndpointAddresses.Count > 0;
        }

        private InstanceContext CreateCallbackContext()
        {
            // A fresh handler is created for each subscribe. The commands it receives go to
            // hander_OnCommandEvent and from there to CommandBroker.ExecuteEvent.
            CallbackHandler handler = new CallbackHandler(commandBroker);
            handler.OnCommandEvent += hander_OnCommandEvent;
            InstanceContext instanceContext = new InstanceContext(handler);

            return instanceContext;
        }

        ///<summary>
        /// Subscribes to the command broker server.
        ///</summary>
        public void SubscribeToServer()
        {
            try
            {
                connectedState = DigitalHighwayConnectedState.Connected;
                var instanceContext = CreateCallbackContext();

                DetermineAddressAndSubscribe(instanceContext);
            }
            catch (Exception exception)
            {
                Logger.Error("Error encountered subscribing to parent command broker.", exception);

                // Aborted rather than closed, because the proxy may be faulted after the error.
                if (server != null)
                    server.Abort();
            }
            finally
            {
                // Runs after success and failure alike, so a broker left with an empty Address
                // falls back to its own Id.
                if (commandBroker.Address == string.Empty)
                    commandBroker.Address = commandBroker.Id;
            }

            Logger.Info("CommandBroker Address Assigned: " + commandBroker.Address);
        }

        private void DetermineAddressAndSubscribe(InstanceContext instanceContext)
        {
            // Example with three addresses and a starting index of 1: attempts go 1, 2, 0, and the
            // loop stops after 0 fails because GetNextAddressIndex then returns -1.
            int initialAddressIndex = currentAddressIndex;
            int addressIndex = currentAddressIndex;
            bool retry = false;

            do
            {
                 try
                {
                    Subscribe(instanceContext, addressIndex);

                    // Recorded only after a successful subscribe, so a search in which every
                    // address fails leaves the previous index in place.
                    currentAddressIndex = addressIndex;
                    retry = false;

                    // The agent is told about the new connection only when there is more than one
                    // parent to choose between.
                    if(commandBroker.Configuration != null && commandBroker.Configuration.ClientEndpointAddresses.Count > 1)
                        Agent.NewConnectionEstablished(commandBroker.Configuration.ClientEndpointAddresses[currentAddressIndex]);

                }
                catch (Exception exception)
                {
                    // Without configured addresses there is nothing else to try, so retry stays
                    // false and one failure ends the loop.
                    if (IsConfigurationProvidedProgramatically())
                    {
                        Logger.Error("Unable to connect to parent address: "+commandBroker.Configuration.ClientEndpointAddresses[addressIndex], exception);

                        addressIndex = GetNextAddressIndex(initialAddressIndex, addressIndex);
                        retry = addressIndex >= 0;
                    }
                    else
                        Logger.Error("Error encountered subscribing to parent command broker.", exception);
                }

            } while (retry);
            
            // Example: Id "b" and returned Address "root.a.b" store "root.a" as the parent
            // address, because Replace removes the Id and Trim drops the leftover dots. Addresses
            // containing the legacy marker are not saved.
            if(CommandBrokerHasParent())
            {
                if (!commandBroker.Address.Contains("legacy_32_bit_Application"))
                    parentAddressSettings.ParentAddress = commandBroker.Address.Replace(commandBroker.Id, string.Empty).Trim('.');
            }
            else
            {
                // Set the command broker's Address to that of the Parent Address Setting
                SetCommandBrokerParentFromFile();
            }

        }

        /// <summary>
        /// Steps forward from the attempted index and wraps to 0 past the end if the search did not
        /// start at 0. It returns -1 when the next index would be the starting one again, so each
        /// address is tried at most once per search. With a start of 0 and three addresses, the
        /// order is 0, 1, 2, then -1.
        /// </summary>
        private int GetNextAddressIndex(int initialAddressIndex, int attemptedAddressIndex)
        {
            int nextIndex = attemptedAddressIndex + 1;

            if (nextIndex < commandBroker.Configuration.ClientEndpointAddresses.Count && nextIndex != initialAddressIndex)
                return nextIndex;

            if (nextIndex >= commandBroker.Configuration.ClientEndpointAddresses.Count && 0 < initialAddressIndex)
                return 0;
    

            return -1;
        }

        /// <summary>
        /// Does the command broker have a parent, it does not reset after it first subscribes, 
        /// command brokers are chained together with adjacent brokers keeping track of there parent. 
        /// In the case of the service, if it subscribes once and then goes down,
        /// there is no point in going up the hierarchy when it comes back.
        /// </summary>
        /// <returns>True if there is a parent.</returns>
        private bool CommandBrokerHasParent()
        {
            // Server Manager violates this, it has no parent yet is issuing the address so check also for address=id
            return !string.IsNullOrEmpty(commandBroker.Address) && commandBroker.Address != commandBroker.Id;
        }

        /// <summary>
        /// Rebuilds the dotted address from the stored parent and the Id, for example stored
        /// "root.a" and Id "b" give "root.a.b". With nothing stored, Address is left as it is.
        /// </summary>
        private void SetCommandBrokerParentFromFile()
        {
            string parentAddress = parentAddressSettings.ParentAddress;

            if (string.IsNullOrEmpty(parentAddress))
            {
                // We don't have a parent because we are the highest in our chain, just use our id
            }
            else
                commandBroker.Address = parentAddressSettings.ParentAddress + '.' + commandBroker.Id;
        }

        private void Subscribe(InstanceContext instanceContext, int attemptedAddressIndex)
        {
            // An earlier proxy is unsubscribed with the connected state kept, and is closed before
            // a new one replaces it.
            if (server != null)
            {
                // We are re-subscribing, admin has changed the settings file
                UnsubscribeToServer(true);
            }

            if (IsConfigurationProvidedProgramatically())
                BuildServerProxyManually(instanceContext, attemptedAddressIndex);
            else
                BuildServerProxyFromAppConfig(instanceContext);

            if (HasParentEndpoint)
            {                                
                // The returned string becomes Address; DetermineAddressAndSubscribe later splits
                // the parent part off it.
                commandBroker.Address = server.SubscribeForCommandEvents(commandBroker.Id, commandBroker.IdentifyingName,
                                                                     commandBroker.SecurityManager.AuthenticationToken);
            }
            else
                Logger.Warn("No parent broker is specified for this broker so subscribe did not occur.");
        }

        /// <summary>
        /// Unsubscribes from the command broker server (with the current connected state).
        /// </summary>
        public void UnsubscribeToServer()
        {
            UnsubscribeToServer(false);
        }

        private void UnsubscribeToServer(bool maintainConnectedState)
        {
            // Any failure aborts the proxy, and the finally block still closes it if it is not
            // already Closed; errors from that close are swallowed.
            try
            {
                if (HasParentEndpoint)
                    server.UnsubscribeForCommandEvents(commandBroker.Id);
                else
                    Logger.Warn("No parent broker is specified for this broker so unsubscribe did not occur.");
            }
            catch (Exception exception)
            {
                Logger.Error("Error encountered unsubscribing to parent command broker.", exception);

                if (server != null)
                    server.Abort();
            }
            finally
            {
                //Be aware that sometimes this state setting will be stomped by an enclosing method in the calling chain
                try
                {
                    // Subscribe passes true here, so a re-subscribe does not flip the state to
                    // Disconnected.
                    if (!maintainConnectedState)
                        connectedState = DigitalHighwayConnectedState.Disconnected;

                    if (server != null && 
                        server.State != CommunicationState.Closed)
                        server.Close();
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Runs for each command a parent pushes, possibly on several threads at once given the
        /// callback's concurrency mode.
        /// </summary>
        private void hander_OnCommandEvent(object sender, CommandEventArgs e)
        {            
            commandBroker.ExecuteEvent(e.Command);
        }

        private void Agent_FindBetterParent(object sender, EventArgs e)
        {
            ParentSpeedTest test = new ParentSpeedTest();

            // The speed test runs only when there is more than one configured parent, and it is
            // told the current index.
            if(commandBroker.Configuration != null && commandBroker.Configuration.ClientEndpointAddresses.Count > 1)
                test.StartTest(CurrentAddressIndex, commandBroker.Configuration.ClientEndpointAddresses,
                           Agent, typeof (CommandBroker), typeof (TestParentConnection));
        }

        private void Agent_ConnectToBetterParent(object sender, EventArgs<string> e)
        {
            if(commandBroker.Configuration != null)
            {
                // The agent names the parent by its address string; an address that is not in the
                // list gives -1 and is ignored.
                int indexOfNewParentAddress = commandBroker.Configuration.ClientEndpointAddresses.IndexOf(e.Data);

                if(indexOfNewParentAddress >= 0 && 
                   indexOfNewParentAddress < commandBroker.Configuration.ClientEndpointAddresses.Count)
                    commandBroker.ConnectToSpecificParent(indexOfNewParentAddress);
            }
        }

        /// <summary>
        /// Only logs; a state change needs no other action here.
        /// </summary>
        private void Agent_ConnectionAgentStateChanged(object sender, EventArgs<ConnectionAgentState> e)
        {
            Logger.Info("Connection Agent internal state has changed to: " + e.Data);
        }

        ///<summary>
        /// Invokes a command on the server.
        ///</summary>
        ///<param name="commandRequest">A command request, contains the type and serialized parameters.</param>
        ///<returns>Returns a serialized command response.</returns>
        public string ExecuteSecureCommand(CommandRequest commandRequest)
        {
            string commandResponseXml = string.Empty;
            // The timer spans encryption, the remote call and decryption, so failed calls are
            // timed as well.
            var timer = Stopwatch.StartNew();
            try
            {
                var encryptedCommandRequest = commandBroker.SecurityManager.EncryptCommandRequest(commandRequest);
                var encryptedCommandResponse = server.ExecuteSecureCommand(encryptedCommandRequest);
                commandResponseXml = commandBroker.SecurityManager.DecryptCommandRequest(encryptedCommandResponse);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while attempting to execute secure command on server.", exception);

                // A failure is returned as a serialized CommandResponse with status RoutingError
                // instead of being thrown, so callers get XML either way.
                commandResponseXml =
                    Serialization.XmlSerialize(new CommandResponse()
                                                   {
                                                       Result =
                                                           "Error while attempting to execute secure command on server: " +
                                                           exception.Message,
                                                       Status = CommandResponseStatus.RoutingError
                                                   });
            }
            timer.Stop();

            // The elapsed time, failures included, is credited to the current parent and the
            // command type; the agent uses these times to compare parents.
            if(commandBroker.Configuration != null && commandBroker.Configuration.ClientEndpointAddresses.Count > 1)
                Agent.SetResponseTime(commandBroker.Configuration.ClientEndpointAddresses[currentAddressIndex], commandRequest.Type, timer.ElapsedMilliseconds);

            return commandResponseXml;
        }

        /// <summary>
        /// Example: three addresses, current index 2 and initial index 0 give a next index of 3,
        /// with no wrap because the search started at 0, so the result is false.
        /// </summary>
        public bool MoreParentsAvailable(int initialParentAddressIndex)
        {
            return GetNextAddressIndex(initialParentAddressIndex, currentAddressIndex) >= 0;
        }

        /// <summary>
        /// The same search step used during subscribe, taken from the current index; -1 means the
        /// search is exhausted.
        /// </summary>
        public int GetNextAddressIndex(int initialAddressIndex)
        {
            return GetNextAddressIndex(initialAddressIndex, currentAddressIndex);
        }

        #endregion Methods
    }
}
