/*
 * Keeps a list of subscriptions keyed by SubscriptionKey, each holding the callbacks registered
 * for that key, and calls them when the key is raised. Subscribe and Unsubscribe change the list
 * under a lock on it. MakeRequest and Execute look the key up and call each callback with the key
 * and a parameter array. DynamicInvoke drops a callback whose target is missing or is a disposed
 * control instead of calling it. A callback that throws is logged to the console, and the
 * remaining callbacks still run.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Rallato.Common.Broker
{
    public abstract class BaseIntegrationBroker : IRallatoIntegrationBroker
    {
        /// <summary>
        /// Subscribe reuses a found tuple, so the list holds at most one tuple per key. The same
        /// callback can still appear in a tuple twice, and it is then invoked twice per Execute.
        /// </summary>
        List<IntegrationSubscritionTuple> _subscriptions = new List<IntegrationSubscritionTuple>();

        private List<IntegrationSubscritionTuple> Subscriptions => _subscriptions;

        public virtual bool Subscribe(SubscriptionKey key, RallatoSubscriptionEvent callback)
        {
            lock (Subscriptions)
            {
                IntegrationSubscritionTuple foundTuple = FindByKey(key);

                if (foundTuple != null)
                    foundTuple.Delegates.Add(callback);
                else
                {
                    var newTuple = new IntegrationSubscritionTuple(key, callback);
                    Subscriptions.Add(newTuple);
                }
            }

            return true;
        }

        /// <summary>
        /// Linear scan using the overloaded ==, so two distinct SubscriptionKey objects with equal
        /// type, operation and entity fields find the same tuple.
        /// </summary>
        internal IntegrationSubscritionTuple FindByKey(SubscriptionKey key)
        {
            foreach (var tuple in Subscriptions)
            {
                if (tuple.Key == key)
                    return tuple;
            }

            return null;
        }

        public bool Unsubscribe(SubscriptionKey key, RallatoSubscriptionEvent callback)
        {
            lock (Subscriptions)
            {
                if (Subscriptions == null)
                    return false;

                IntegrationSubscritionTuple foundTuple = FindByKey(key);

                if (foundTuple != null)
                {
                    if (foundTuple.Delegates.Contains(callback))
                        foundTuple.Delegates.Remove(callback);

                    // A tuple is removed once its last callback is gone, so FindByKey then returns
                    // null for that key. The method returns true whenever the key was found, even
                    // if the callback was not in it.
                    if (foundTuple.Delegates.Count == 0)
                        Subscriptions.Remove(foundTuple);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up callbacks and runs them without taking the lock. The callbacks are copied
        /// before the loop because DynamicInvoke may remove the current delegate.
        /// </summary>
        public virtual void Execute(SubscriptionKey key, object[] param)
        {
            var foundTuple = this.FindByKey(key);

            if (foundTuple != null)
            {
                var delegates = foundTuple.Delegates.ToArray();
                for (int i = 0; i < delegates.Length; i++)
                {
                    var subscriber = delegates[i];
                    DynamicInvoke(key, subscriber, param);
                }
            }
        }

        protected void DynamicInvoke(SubscriptionKey key, RallatoSubscriptionEvent x, object[] param)
        {
            if (x.Method != null)
            {
                // Callbacks on a disposed Windows Forms control, or with no target object as with
                // a static method, are unsubscribed and not invoked.
                if (x.Target is System.Windows.Forms.Control &&
                    ((System.Windows.Forms.Control )x.Target).IsDisposed)
                {
                    this.Unsubscribe(key, x);
                    return;
                }

                if (x.Target == null)
                {
                    this.Unsubscribe(key, x);
                    return;
                }

                try
                {
                    // The key and the whole param array are the callback's two arguments. Its
                    // exceptions arrive wrapped by DynamicInvoke, so the inner exception is logged
                    // as well.
                    x.DynamicInvoke(new object[] { key, param });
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

        public virtual void MakeRequest(object sender, SubscriptionKey eventdata, object[] data)
        {
            Execute(eventdata, data);
        }
    }

    public class IntegrationSubscritionTuple
    {
        internal IntegrationSubscritionTuple(SubscriptionKey key, RallatoSubscriptionEvent callback)
        {
            Key = key;
            this.Delegates = new List<RallatoSubscriptionEvent>();
            Delegates.Add(callback);
        }

        internal SubscriptionKey Key { get; set; }
        internal List<RallatoSubscriptionEvent> Delegates { get; set; }
    }
}
