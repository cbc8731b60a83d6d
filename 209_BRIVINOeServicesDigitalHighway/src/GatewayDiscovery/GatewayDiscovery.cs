using System;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.GatewayDiscovery
{
    /// <summary>
    /// The service a gateway hosts so that brokers on the local network can discover it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class GatewayDiscovery : IGatewayDiscovery
    {
        public string GetMachineName()
        {
            return Environment.MachineName;
        }
    }
}
