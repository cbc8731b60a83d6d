/// <summary>
/// This implementation of the broker provides easy solution 
///     for methods of communication among different modules
/// </summary>

using System;
using System.Collections.Generic;
using System.Linq;


namespace Rallato.Common.Broker
{
    public abstract partial class StandardBroker : IStandardBroker
    {
        /// <summary>
        /// Per-key record: listeners receive Execute notifications, validators are asked by
        /// Validate, and Operations maps an operation name to the handler that MakeRequest calls. A
        /// key may exist with listeners only, when SubscribeToNotify created it.
        /// </summary>
        private class Subscription
        {
            public Subscription(string key)
            {
                Key = key;
                Listeners = new List<SubscriptionListener>();
                Validators = new List<ValidateNotifyHandler>();
                Operations = new Dictionary<string, SubscriptionRequestHandler>();
            }

            /// <summary>
            /// Adds the handler only when the operation name is not yet registered and returns
            /// whether it did, so an existing handler is never replaced.
            /// </summary>
            public bool RegisterOperation(string operation, SubscriptionRequestHandler requestHandler)
            {
                SubscriptionRequestHandler queryProcessor = null;
                bool doesAdd = !Operations.TryGetValue(operation, out queryProcessor);

                if (doesAdd)
                    Operations.Add(operation, requestHandler);

                return doesAdd;
            }

            public string Key { get; private set; }

            public List<SubscriptionListener> Listeners { get; set; }

            public List<ValidateNotifyHandler> Validators { get; set; }

            public Dictionary<string, SubscriptionRequestHandler> Operations { get; set; }
        }

        /// <summary>
        /// Operation names are matched by the dictionary's default case-sensitive string
        /// comparison, so "query" would not find a handler registered under QueryOperation.
        /// </summary>
        public const string QueryOperation = "Query";
        public const string AddOperation = "Add";
        public const string DeleteOperation = "Delete";
        public const string UpdateOperation = "Update";

        readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>();

        /// <summary>
        /// Holds at most one gatekeeper per key, which MakeRequest consults before any handler for
        /// that key runs.
        /// </summary>
        readonly Dictionary<string, GateKeeperHandler> _requestGateKeepers = new Dictionary<string, GateKeeperHandler>();

        public bool RegisterNewSubscription(string key, string operation,
                                            SubscriptionRequestHandler requestHandler)
        {
            bool isRegistered = false;
            // Null handlers and blank keys or operation names are refused with false. The first
            // handler for a key and operation wins: a second registration returns false and leaves
            // the first in place.
            if (requestHandler != null && !string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(operation))
            {
                Subscription currentSubscription;
                SubscriptionRequestHandler currentHandle;

                if (!_subscriptions.TryGetValue(key, out currentSubscription))
                {
                    var newSubscription = new Subscription(key);
                    newSubscription.Operations.Add(operation, requestHandler);
                    _subscriptions.Add(key, newSubscription);
                    isRegistered = true;
                }
                else if (!currentSubscription.Operations.TryGetValue(operation, out currentHandle))
                {
                    currentSubscription.Operations.Add(operation, requestHandler);
                    isRegistered = true;
                }
            }

            return isRegistered;
        }

        public IBrokerRequestResult MakeRequest(object sender, string key, string operation, params object[] items)
        {
            Subscription currentSubscription;
            // Starts as RequestHandlerNotFound, so an unknown key or operation returns that single
            // result without calling anything.
            IBrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.RequestHandlerNotFound);

            if (_subscriptions.TryGetValue(key, out currentSubscription))
            {
                SubscriptionRequestHandler request;
                if (currentSubscription.Operations.TryGetValue(operation, out request))
                {
                    GateKeeperHandler gateKeeper;
                    // The gatekeeper is asked only once a handler exists. When it returns false,
                    // the handler is skipped and the result is RequestDenied. A key with no
                    // gatekeeper lets every request through.
                    if (_requestGateKeepers.TryGetValue(key, out gateKeeper) && !gateKeeper(sender, key, operation, items))
                    {
                        Console.WriteLine("[E]Broker Request is denied for key " + key + " and operation " + operation);
                        return new BrokerRequestResult(EBrokerRequestResult.RequestDenied);
                    }

                    result = request(key, operation, items);
                }
                else
                    Console.WriteLine("[E]Subscription with key: " + key + " does not have a handler for operation: " + operation);
            }
            else
                Console.WriteLine("[E]Unable to get a subscription to handle key: " + key);

            return result;
        }

        public bool SubscribeToValidation(string key, ValidateNotifyHandler validationCallback)
        {
            Subscription currentSubscription;
            bool isSubscribed = false;

            // Unlike SubscribeToNotify, this needs the key to exist already. A missing key, a
            // blank key, a null callback or a callback that is already present all return false.
            if (!string.IsNullOrWhiteSpace(key) && validationCallback != null &&
                _subscriptions.TryGetValue(key, out currentSubscription) &&
                !currentSubscription.Validators.Contains(validationCallback))
            {
                currentSubscription.Validators.Add(validationCallback);
                isSubscribed = true;
            }

            return isSubscribed;
        }

        public bool UnsubscribeFromValidation(string key, ValidateNotifyHandler listenerCallBack)
        {
            Subscription currentSubscription;
            if (listenerCallBack != null &&
                _subscriptions.TryGetValue(key, out currentSubscription) &&
                currentSubscription.Validators.Contains(listenerCallBack))
            {
                currentSubscription.Validators.Remove(listenerCallBack);

                return true;
            }

            return false;
        }

        public bool SubscribeToNotify(string key, SubscriptionListener listenerCallBack)
        {
            bool isSubscribed = false;
            if (listenerCallBack != null)
            {
                Subscription currentSubscription;

                // A listener can subscribe before any handler is registered. The key is then
                // created with no operations, and RegisterNewSubscription later adds operations to
                // it. A null key throws from the dictionary lookup.
                if (!_subscriptions.TryGetValue(key, out currentSubscription))
                {
                    currentSubscription = new Subscription(key);
                    _subscriptions.Add(key, currentSubscription);
                }

                // Delegate equality compares method and target, so subscribing the same method on
                // the same object a second time returns false.
                if (!currentSubscription.Listeners.Contains(listenerCallBack))
                {
                    currentSubscription.Listeners.Add(listenerCallBack);
                    return true;
                }
            }

            return isSubscribed;
        }

        public bool UnsubscribeFromNotify(string key, SubscriptionListener listenerCallBack)
        {
            Subscription currentSubscription;
            if (listenerCallBack != null &&
                _subscriptions.TryGetValue(key, out currentSubscription) &&
                currentSubscription.Listeners.Contains(listenerCallBack))
            {
                currentSubscription.Listeners.Remove(listenerCallBack);

                return true;
            }

            return false;
        }

        public void Execute(string key, string operation, params object[] objects)
        {
            Execute(key, operation, objects, null);
        }

        public void Execute(string key, string operation, object[] objects, SubscriptionListener callbackExclusion)
        {
            Subscription currentSubscription;
            if (_subscriptions.TryGetValue(key, out currentSubscription))
            {
                int currentCount = currentSubscription.Listeners.Count;
                // Walks the list from the last index down to zero. DynamicInvoke may remove the
                // current listener, and removing index i only shifts entries above i, which were
                // already visited. With three listeners, removing index 2 leaves indices 1 and 0
                // valid.
                while (currentCount-- > 0)
                {
                    SubscriptionListener subscriber = currentSubscription.Listeners[currentCount]; ;
                    // callbackExclusion lets the caller skip its own listener, and the comparison
                    // uses delegate equality, not reference equality.
                    if (subscriber != callbackExclusion)
                        DynamicInvoke(key, operation, objects, subscriber);
                }
            }
        }

        public void Validate(string key, string operation, object[] objects, out object[] suspendedObjects)
        {
            Subscription currentSubscription;
            var failedObjects = new List<object>();

            if (_subscriptions.TryGetValue(key, out currentSubscription))
            {
                int currentCount = currentSubscription.Validators.Count;
                // Every validator checks every object, so an object rejected by two validators
                // appears twice in suspendedObjects. An unknown key yields an empty array, meaning
                // nothing was rejected.
                while (currentCount-- > 0)
                {
                    ValidateNotifyHandler validator = currentSubscription.Validators[currentCount];
                    foreach (object obj in objects)
                    {
                        if (!validator(key, operation, obj))
                            failedObjects.Add(obj);
                    }
                }
            }

            suspendedObjects = failedObjects.ToArray();
        }

        public bool Validate(string key, string operation, object objectToValidate)
        {
            object[] suspendedObjects;

            Validate(key, operation, new[] { objectToValidate }, out suspendedObjects);

            // True when no validator rejected the object, including when the key has no
            // subscription or no validators.
            return suspendedObjects.Length == 0;
        }

        public bool RegisterRequestGateKeeper(string key, GateKeeperHandler gateKeeper)
        {
            GateKeeperHandler currentGateKeeper;
            bool registered = false;

            // Only the first gatekeeper for a key is kept, and later calls return false.
            if (!_requestGateKeepers.TryGetValue(key, out currentGateKeeper))
            {
                _requestGateKeepers.Add(key, gateKeeper);
                registered = true;
            }

            return registered;
        }

        private void DynamicInvoke(string key, string operation, object[] param, SubscriptionListener x)
        {
            if (x.Method != null)
            {
                // A listener bound to a disposed Windows Forms control, or with no target object
                // as with a static method, is unsubscribed instead of invoked.
                if (x.Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)x.Target).IsDisposed)
                {
                    UnsubscribeFromNotify(key, x);
                    return;
                }

                if (x.Target == null)
                {
                    UnsubscribeFromNotify(key, x);
                    return;
                }

                try
                {
                    // The listener receives key, operation and the whole param array as three
                    // arguments. Its exceptions reach here wrapped by DynamicInvoke, so the inner
                    // exception is logged as well.
                    x.DynamicInvoke(new object[] { key, operation, param });
                }
                catch (Exception e)
                {
                    Console.WriteLine("Subscription Invoke Failed: " + e.Message + Environment.NewLine + e.StackTrace);
                    if (e.InnerException != null)
                    {
                        Console.WriteLine("InnerSubscriptionException: " + e.InnerException.Message + Environment.NewLine + e.InnerException.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Lists every key, including keys that SubscribeToNotify created and that have no
        /// operations.
        /// </summary>
        public string[] Dictionary()
        {
            return _subscriptions.Keys.ToArray();
        }

        public string[] PublishedOperations(string key)
        {
            Subscription currentSubscription;
            // An unknown key gives an empty array rather than null.
            return _subscriptions.TryGetValue(key, out currentSubscription)
                ? currentSubscription.Operations.Keys.ToArray()
                : new string[0];
        }
    }
}
