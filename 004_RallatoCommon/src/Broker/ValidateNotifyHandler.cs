/*
 * Callback that judges one item for a key and operation and returns a bool.
 */
namespace Rallato.Common.Broker
{
    public delegate bool ValidateNotifyHandler(string key, string operation, object item);
}
