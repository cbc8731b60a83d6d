/*
 * Callback given a key, operation and items that returns a bool.
 */
namespace Rallato.Common.Broker
{
    public delegate bool SubscriptionListener(string key, string operation, object[] item);
}
