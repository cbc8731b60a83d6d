using System.ComponentModel;

namespace Rallato.Common.Broker
{
    /// <summary>
    /// DesignTimeVisible(false) keeps implementers out of the Windows Forms designer toolbox.
    /// Subscribe replaces any existing handler for the same key instead of adding a second one.
    /// MakeRequest returns nothing; results come back through the data array.
    /// </summary>
    [DesignTimeVisible(false)]
    public interface IRallatoIntegrationBroker
    {
        /// <summary>
        /// Registers a new subscription to the broker. If a registration already
        /// exists for the given key, the pre-existing handler will be overridden
        /// by this new mapping.
        /// </summary>
        /// <param name="eventdata">subscription event</param>
        /// <param name="callback">the delegate to invoke</param>
        /// <returns>returns result of determining the result of the request</returns>
        bool Subscribe(SubscriptionKey eventdata, RallatoSubscriptionEvent callback);

        /// <summary>
        /// un-registers a subscriptior from the broker.
        /// </summary>
        /// <param name="eventdata">subscription event</param>
        /// <param name="callback">the delegate to invoke</param>
        /// <returns>returns result of determining the result of the request</returns>
        bool Unsubscribe(SubscriptionKey eventdata, RallatoSubscriptionEvent callback);

        /// <summary>
        /// Makes a request through the broker to a subscriptior.
        /// </summary>
        /// <param name="sender">reference to the request sender, null if has no reference</param>
        /// <param name="eventdata">subscription event</param>
        /// <param name="data">arguments to pass to the subscriber and fill by it to return a result</param>
        void MakeRequest(object sender, SubscriptionKey eventdata, object[] data);
    }
}
