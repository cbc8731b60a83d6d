/*
 * Handler for a key and operation that returns an IBrokerRequestResult.
 */
namespace Rallato.Common.Broker
{
    public delegate IBrokerRequestResult SubscriptionRequestHandler(string key, string operation, object[] items);
}
