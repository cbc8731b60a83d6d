/*
 * Lets WCF get service objects from the IoC container instead of constructing them itself. As a
 * contract behavior, ApplyDispatchBehavior installs this object as the dispatch runtime's instance
 * provider. Each GetInstance call then resolves the stored service type from the container, and
 * ReleaseInstance disposes any instance that implements IDisposable. The remaining behavior hooks
 * are left empty.
 */
using TallaZa.Interfaces;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace TallaZa.WcfService
{
    public class WcfInstanceProvider : IInstanceProvider, IContractBehavior
    {
        private readonly Type _serviceType;
        private readonly IIocContainer _container;

        public WcfInstanceProvider(IIocContainer container, Type serviceType)
        {
            _container = container;
            _serviceType = serviceType;
        }

        /// <summary>
        /// The message is not used, so both overloads resolve the service the same way.
        /// </summary>
        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            return GetInstance(instanceContext);
        }

        public object GetInstance(InstanceContext instanceContext)
        {
            return _container.ResolveWcfService(_serviceType);
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            // Instances that do not implement IDisposable are simply dropped when WCF releases
            // them.
            if (instance != null && instance is IDisposable)
                ((IDisposable)instance).Dispose();
        }

        public void AddBindingParameters(ContractDescription contractDescription,
                                         ServiceEndpoint endpoint,
                                         BindingParameterCollection bindingParameters)
        {
        }
        public void ApplyClientBehavior(ContractDescription contractDescription,
                                        ServiceEndpoint endpoint,
                                        ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ContractDescription contractDescription,
                                          ServiceEndpoint endpoint,
                                          DispatchRuntime dispatchRuntime)
        {
            // This assignment is what routes every instance request for the contract back to this
            // provider.
            dispatchRuntime.InstanceProvider = this;
        }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
        }

    }
}
