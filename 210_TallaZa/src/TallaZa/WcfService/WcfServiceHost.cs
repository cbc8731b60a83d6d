/*
 * Hosts a WCF service type and attaches a container-backed WcfInstanceProvider to each contract it
 * implements.
 */
using TallaZa.Interfaces;
using System;
using System.ServiceModel;

namespace TallaZa.WcfService
{
    public class WcfServiceHost: ServiceHost
    {
        public WcfServiceHost(IIocContainer container, Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        { 
            foreach (var contract in ImplementedContracts.Values)
            {
                contract.Behaviors.Add(new WcfInstanceProvider(container, serviceType));
            }
        }
    }
}
