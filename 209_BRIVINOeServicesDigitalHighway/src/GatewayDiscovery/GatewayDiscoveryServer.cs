/*
 * Hosts a GatewayDiscovery service object on a unique local HTTP address and makes it findable
 * through WS-Discovery over UDP. Start attaches the machine name and practice id as endpoint
 * metadata. It also adds a UDP discovery endpoint so probes are answered, and a UDP announcement
 * endpoint so the host announces itself when it opens and closes. Stop closes or aborts the host
 * depending on its current state.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using System.ServiceModel.Channels;
using System.Xml.Linq;

using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.GatewayDiscovery
{
    /// <summary>
    /// Class to start a Gateway Discovery Server and broadcast location information.
    /// </summary>
    public class GatewayDiscoveryServer
    {
        private ServiceHost       serviceHost;
        private readonly string   practiceId;
        private readonly string   machineName;
        private readonly Uri      localAddress;
        private readonly GatewayDiscovery gatewayDiscovery;

        public GatewayDiscoveryServer(string practiceId)
        {
            this.practiceId    = practiceId;
            this.machineName   = Environment.MachineName;
            // A fresh Guid path for each instance keeps every server's address distinct on port
            // 8077.
            this.localAddress  = new Uri("http://localhost:8077/" + Guid.NewGuid());
            this.gatewayDiscovery = new GatewayDiscovery();
        }

        /// <summary>
        /// Starts a discovery server.
        /// </summary>
        public void Start()
        {
            // Discovery clients receive this XML in the endpoint's metadata extensions, so they
            // can tell gateways apart by machine and practice without calling the service.
            var metaDataExtensions = new
                 XElement("root",
                 new XElement("machineName", machineName),
                 new XElement("practiceId", practiceId)
             );

            // Passing an object rather than a type makes this one GatewayDiscovery instance serve
            // every call.
            serviceHost = new ServiceHost(gatewayDiscovery, localAddress);
            
            var endpoint = new ServiceEndpoint(
            ContractDescription.GetContract(typeof(IGatewayDiscovery)), new WSHttpBinding(), new EndpointAddress(localAddress));

            EndpointDiscoveryBehavior edb = new EndpointDiscoveryBehavior();
            edb.Extensions.Add(metaDataExtensions);
            endpoint.Behaviors.Add(edb);
            
            serviceHost.AddServiceEndpoint(endpoint);
            serviceHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

            ServiceDiscoveryBehavior sdb = new ServiceDiscoveryBehavior();
            sdb.AnnouncementEndpoints.Add(new UdpAnnouncementEndpoint());
            serviceHost.Description.Behaviors.Add(sdb);

            serviceHost.Open();
            Logger.Info("Gateway discovery server online.");
        }

        /// <summary>
        /// Stops the discovery server.
        /// </summary>
        public void Stop()
        {
            try
            {
                // An opened host is closed gracefully, which also sends the UDP bye announcement;
                // a host still opening is aborted instead.
                switch (serviceHost.State)
                {
                    case CommunicationState.Opened:
                        serviceHost.Close();
                        Logger.Info("Gateway discovery server offline (closed).");
                        break;
                    case CommunicationState.Opening:
                        serviceHost.Abort();
                        Logger.Info("Gateway discovery server offline (aborted).");
                        break;
                    case CommunicationState.Closed: // do nothing because it's stopped.
                    case CommunicationState.Closing: // assume we don't need to do anything.
                    case CommunicationState.Created: // not possible because it must be opening to get beyond created.
                    case CommunicationState.Faulted: // if our service happens to be faulted do nothing.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so Stop does not pass them to its caller.
                Logger.Error("Exception when stopping Gateway Discovery Server.", ex);
            }
        }
    }
}
