/*
 * Starts and stops gateway discovery for a command broker. Start first reconnects the broker to
 * the Digital Highway when its server link is down but a parent endpoint exists. Then, for Windows
 * service installs, it either hosts a discovery server or runs a discovery client, depending on
 * the broker address. When the client finds a gateway, GatewayDiscovered sends an
 * UpdateParentBroker command through the same broker, pointing at that gateway. Stop disconnects
 * the broker stored by Start and shuts down whichever of the server or client Start created.
 */
using System;
using System.ServiceModel.Discovery;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.GatewayDiscovery;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Commands;
using BRIVINO.eServices.DigitalHighway.Commands.Model;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    public class DigitalHighwayGatewayDiscovery
    {
        private CommandBroker broker;
        private GatewayDiscoveryServer discoveryServer;
        private GatewayDiscoveryClient discoveryClient;

        public void Start(CommandBroker broker, CommandBrokerConfiguration configuration)
        {
            this.broker = broker;
            try
            {
                // A null broker is only logged as a warning; nothing is started, and Stop then has
                // nothing to disconnect.
                if (this.broker != null)
                {
                    // Reconnects when either the connection state is not Connected or the WCF
                    // channel is not Opened, but only if a parent endpoint exists to reconnect to.
                    if (broker.ServerCommunicator != null &&
                        (broker.ServerCommunicator.ConnectedState != DigitalHighwayConnectedState.Connected ||
                        broker.ServerCommunicator.ServerCommunicationState != System.ServiceModel.CommunicationState.Opened) &&
                        broker.ServerCommunicator.HasParentEndpoint)                   
                    {
                        //try to reconnect
                        this.broker.ConnectToDigitalHighway(configuration);
                    }

                    // Discovery runs only for Windows service installs, and never for the broker
                    // whose Id is legacy_32_bit_Application.
                    if (broker.IsWindowsServiceInstall && 
                        broker.Id != "legacy_32_bit_Application")
                    {
                        Logger.Info(string.Format("Broker Address: {0}, for Gateway discovery.", broker.Address));
                        // Exactly one dot in the address makes this broker the discoverable
                        // gateway. "Site.Gateway" splits into 2 parts and starts the server, while
                        // "Site.Gateway.Node" (3 parts) or a name with no dot (1 part) starts a
                        // client that searches for a gateway.
                        if (broker.Address.Split('.').Length == 2)
                        {                        
                            discoveryServer = new GatewayDiscoveryServer(broker.IdentifyingName);
                            discoveryServer.Start();
                            Logger.Info("Gateway Discoverable WCF service is listening.");
                        }
                        else
                        {
                            discoveryClient = new GatewayDiscoveryClient(broker.IdentifyingName);
                            // The handler is attached before discovery begins, so a gateway found
                            // at once still reaches GatewayDiscovered.
                            discoveryClient.GatewayDiscovered += GatewayDiscovered;
                            discoveryClient.BeginGatewayDiscovery();
                            Logger.Info("Gateway Discovery Client is searching for active GatewayDiscovery service.");
                        }
                    }
                }
                else
                    Logger.Warn("No command broker was provided to Gateway Discovery.");
            }
            catch (Exception exception)
            {
                Logger.Error("Gateway Discovery was unable to connect to the Digital Highway.", exception);
            }
        }

        public void Stop()
        {
            try
            {
                if (broker != null)
                    broker.DisconnectFromDigitalHighway();

                if (discoveryServer != null)
                    discoveryServer.Stop();

                if (discoveryClient != null)
                {
                    // The handler is detached before discovery is ended, so no further
                    // UpdateParentBroker requests are sent from this instance after Stop.
                    discoveryClient.GatewayDiscovered -= GatewayDiscovered;
                    discoveryClient.EndGatewayDiscovery();
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Error generated while closing the broker service.", exception);
            }
        }

        private void GatewayDiscovered(object sender, GatewayDiscoveredEventArgs e)
        {
            try
            {
                Logger.Info(string.Format("Gateway Discovery Client found the gateway: {0}", e.GatewayMachineName));

                UpdateParentBrokerParameters updateParentBrokerParameters = new UpdateParentBrokerParameters();
                updateParentBrokerParameters.ParentBroker = string.Format("net.tcp://{0}/BRIVINO/DigitalHighway.svc", e.GatewayMachineName);
                     
                CommandRequest commandRequest = new CommandRequest();
                commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.UpdateParentBroker, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                commandRequest.Parameters = Serialization.XmlSerialize<UpdateParentBrokerParameters>(updateParentBrokerParameters);

                string commandResponseXml = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
                CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(commandResponseXml);

                if (commandResponse.Status == CommandResponseStatus.Success)
                {
                    Logger.Info("UpdateParentBroker request successful.");
                }
                else
                {
                    // Any non-Success status other than RoutingError is labelled General Error in
                    // the log.
                    Logger.Warn(string.Format("UpdateParentBroker failed. {0}\tResult:{1}", 
                        commandResponse.Status == CommandResponseStatus.RoutingError ? "Routing Error" : "General Error",
                        commandResponse.Result));
                }
            }
            catch(Exception exception)
            {
                // Only the exception message is logged, not the exception itself, and the request
                // is not retried.
                Logger.Error(string.Format("Gateway Discovery Error: {0}", exception.Message));
            }
        }
    }
}
