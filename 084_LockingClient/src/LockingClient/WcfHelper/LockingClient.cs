using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using ImpromptuInterface;

namespace LockingClient.WcfHelper
{
    /// <summary>
    /// Wraps a reflected method so the resolver can cache it and call it later against the channel
    /// object.
    /// </summary>
    public class MethodInvocationInfo
    {
        private readonly MethodInfo _methodInfo;

        public MethodInvocationInfo(MethodInfo methodInfo)
        {
            _methodInfo = methodInfo;
        }

        public object Invoke(object instance, object[] args) => _methodInfo.Invoke(instance, args);
    }

    /// <summary>
    /// Resolves a method by name on a type or, failing that, on the interfaces it inherits, caching
    /// hits by name.
    /// </summary>
    public class MethodResolver
    {
        private readonly Dictionary<string, MethodInvocationInfo> _methodCache = new Dictionary<string, MethodInvocationInfo>();

        public MethodInvocationInfo FindMethod(Type type, string methodName)
        {
            // The recursive call below re-enters this lock on the same thread, which the monitor
            // allows.
            lock (_methodCache)
            {
                // The cache key is the method name alone. A name found once is reused for every
                // later type passed in, and overloads are not told apart.
                if (_methodCache.ContainsKey(methodName))
                    return _methodCache[methodName];

                // GetMethod on an interface type does not see members of inherited interfaces, so
                // those are searched separately below.
                var methodInfo = type.GetMethod(methodName);
                if (methodInfo != null)
                {
                    var foundInfo = new MethodInvocationInfo(methodInfo);
                    _methodCache[methodName] = foundInfo;
                    return foundInfo;
                }

                // Results from this interface walk are cached only inside the recursive call that
                // found them.
                return type.GetInterfaces().Select(interfaceType => FindMethod(interfaceType, methodName)).FirstOrDefault(found => found != null);
            }
        }
    }

    /// <summary>
    /// Ein Client-Proxy, der eine gewünschte WCF-Interaktion kapselt.
    /// 
    /// Arbeitsweise: Die zugrunde liegende Interaktion (der "verborgene Service") wird erst initialisiert,
    /// wenn innerhalb der Proxy-Oberfläche (Value-Eigenschaft) auf Methoden zugegriffen wird,
    /// die innerhalb des von der <see cref="WcfClientProxy{T}"/>-Klasseninstanz verwalteten T-Interfaces verlinkt werden.
    /// </summary>
    /// <typeparam name="T">Der Typ des Interface für den Channel zu dem Service-Endpunkt. Muss ein Interface sein.</typeparam>
    class WcfClientProxy<T> : DynamicObject
        where T : class
    {
        private readonly Func<ChannelFactory<T>> _channelFactoryFactory;
        private T _wrappedObject;
        private ChannelFactory<T> _channelFactory;

        /// <summary>
        /// The factory is only described here. It is built on first use, so a bad endpoint name or
        /// address surfaces at the first call rather than at construction.
        /// </summary>
        internal WcfClientProxy(string endpointConfigurationName, string endpointAddress)
            : this(() => new ChannelFactory<T>(endpointConfigurationName, new EndpointAddress(endpointAddress))) { }

        private readonly MethodResolver _methodResolver = new MethodResolver();

        private WcfClientProxy(Func<ChannelFactory<T>> channelFactoryFactory)
        {
            // ActLike and the channel factory both need an interface, so anything else is rejected
            // up front.
            if (!typeof (T).IsInterface) throw new Exception("Proxy can only work with interfaces.");

            _channelFactoryFactory = channelFactoryFactory;
            // Mit der Impromptu-Bibliothek wird dieser Proxy als Instanz des Interfaces T bereitgestellt,
            // sodass alle Aufrufe auf Value an diesen Proxy weitergegeben werden.
            Value = Impromptu.ActLike<T>(this);
        }

        public T Value { get; private set; }

        /// <summary>
        /// The core of this class is the ability to intercept dynamic calls to the WCF client and override their normal
        /// behaviour. Currently we'll maintain a dictionary of attempts we've already made to discover the method on the
        /// actual client and if necessary walk the inheritance tree to find it. We make the intercept class the same TYPE
        /// as the type that's allready in the factory channel because this way we don't need to do any casting. In theory
        /// this will act exactly the same as the WCF client type except each call is intercepted through this method.
        /// </summary>
        /// <param name="binder">Access to the method that was called on the intercepted type</param>
        /// <param name="args">A list of the arguments that were passed to the method</param>
        /// <param name="result">The result that we recieved from the call</param>
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            // Resolution happens outside the instance lock. The resolver holds its own lock.
            var methodInvocationInfo = _methodResolver.FindMethod(typeof(T), binder.Name);
            if (methodInvocationInfo == null)
            {
                Console.WriteLine("ERROR: The method '" + binder.Name + "' was not found on inner object.");
                result = null;
                // Returning false makes the dynamic binder raise its own member-not-found error to
                // the caller.
                return false;
            }
            
            // Calls are serialized, so one channel is shared and never created twice at once.
            lock (this)
            {
                try
                {
                    // Start a timer
                    Stopwatch timer = new Stopwatch();
                    timer.Start();

                    // The factory is created, opened and used for one channel on the first call.
                    // It is created again after any failure, because CloseFactory clears it.
                    if (_channelFactory == null)
                    {
                        _channelFactory = _channelFactoryFactory();
                        _channelFactory.Open();
                        _wrappedObject = _channelFactory.CreateChannel();
                    }

                    // Pass the method call on through the interface to the client, RECIEVED A RESULT
                    try
                    {
                        result = methodInvocationInfo.Invoke(_wrappedObject, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // So the inner exception doesn't get wrapped in a TargetInvocationException
                        throw e.InnerException ?? e;
                    }

                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine("ERROR: A generic exception occurred while intercepting a call to method '" + binder.Name, e);
                    CloseFactory();
                    throw;
                }
            }
        }

        /// <summary>
        /// Close can throw on a faulted factory. Abort is the fallback so the field can still be
        /// cleared.
        /// </summary>
        private void CloseFactory()
        {
            if (_channelFactory != null)
            {
                try
                {
                    _channelFactory.Close();
                }
                catch
                {
                    _channelFactory.Abort();
                }
            }
            _channelFactory = null;
        }
    }
}
