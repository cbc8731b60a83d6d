/*
 * Hosts a CommandBroker as a WCF service. Start connects the broker to the Digital Highway if it
 * is disconnected. Then, when given a non-empty address, it raises the reliable-session
 * pending-channel limit on each endpoint and opens a ServiceHost over that broker instance. Stop
 * disconnects the broker and closes the host. Both methods log exceptions instead of throwing
 * them, so a failed Start can leave the host null. Stop acts only on the broker and host that the
 * last Start stored.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Streaming;
using BRIVINO.eServices.DigitalHighway.Eventing;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Logging;
using log4net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using Microsoft.Win32;
using BRIVINO.Common;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    public class DigitalHighwayWindowsServer
    {
        private ServiceHost selfHost = null;
        private CommandBroker broker = null;

        /// <summary>Starts the server and binds in the new command broker</summary>
        /// <param name="hostedAddress">The endpoint address of the broker</param>
        /// <param name="broker">Command broker implementation to use</param>
        /// <param name="configuration">The configuration to use when connecting to DigitalHighway</param>
        public void Start(string hostedAddress, CommandBroker broker, CommandBrokerConfiguration configuration)
        {
            // The broker is stored before the null check, so Stop later works on whatever was
            // passed in.
            this.broker = broker;

            try
            {
                if (this.broker != null)
                {
                    if (this.broker.ServerCommunicator.ConnectedState == DigitalHighwayConnectedState.Disconnected)
                    {
                        // The connect call runs only from the Disconnected state; any other state
                        // skips it.
                        this.broker.ConnectToDigitalHighway(configuration);
                    }
                        
                    // An empty address leaves the broker connected but not hosted. A null address
                    // passes this check, and the Uri constructor then throws, which the catch
                    // below logs.
                    if (hostedAddress != string.Empty)
                    {
                        Uri baseAddress = new Uri(hostedAddress);

                        // Passing an instance rather than a type makes this one broker object
                        // serve every call.
                        selfHost = new ServiceHost(this.broker, baseAddress);

                        // This must run before Open, because the endpoint bindings are fixed once
                        // the host is open.
                        ConfigureMaxPendingChannels(selfHost);

                        selfHost.Open();

                        Logger.Info("This Command Broker is listening.");
                    }
                }
                else
                    Logger.Warn("No command broker was provided to be hosted.");
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to connect to the Digital Highway.", ex);
                // Abort is used because the host may be left part-way through opening or faulted.
                if (selfHost != null)
                    selfHost.Abort();
            }
        }

        /// <summary>Configures the binding for the max pending channels</summary>
        /// <param name="selfHost">The service host containing the binding to configure</param>
        private void ConfigureMaxPendingChannels(ServiceHost selfHost)
        {
            foreach (ServiceEndpoint endpoint in selfHost.Description.Endpoints)
            {
                BindingElementCollection elements = endpoint.Binding.CreateBindingElements();
                ReliableSessionBindingElement reliableBindingElement = elements.Find<ReliableSessionBindingElement>();

                if (reliableBindingElement != null)
                {
                    Logger.Info("Found ReliableSessionBindingElement");

                    // Configure the maximum pending channels
                    reliableBindingElement.MaxPendingChannels = 10000;

                    // CreateBindingElements returns a separate collection, so editing it leaves
                    // the original binding unchanged. The endpoint binding is therefore replaced
                    // with a CustomBinding built from the edited elements. Its timeouts, name and
                    // namespace are copied so that only the pending-channel limit differs.
                    CustomBinding customBinding = new CustomBinding(elements);
                    customBinding.CloseTimeout = endpoint.Binding.CloseTimeout;
                    customBinding.OpenTimeout = endpoint.Binding.OpenTimeout;
                    customBinding.ReceiveTimeout = endpoint.Binding.ReceiveTimeout;
                    customBinding.SendTimeout = endpoint.Binding.SendTimeout;
                    customBinding.Name = endpoint.Binding.Name;
                    customBinding.Namespace = endpoint.Binding.Namespace;

                    endpoint.Binding = customBinding;
                }
            }
        }
            
        /// <summary>Stops the channel to DigHwy</summary>
        public void Stop()
        {
            try
            {
                if (broker != null)
                    broker.DisconnectFromDigitalHighway();
                
                if (selfHost != null && selfHost.State != CommunicationState.Closed)
                    selfHost.Close();
            }
           catch(Exception ex)
            {
                Logger.Error("Error generated while closing the broker service.", ex);
            }
        }
    }
}
