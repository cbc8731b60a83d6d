/*
 * Callback taking a SubscriptionKey and an object array of data.
 */
namespace Rallato.Common.Broker
{
    public delegate void RallatoSubscriptionEvent(SubscriptionKey key, object[] data);
}
