/*
 * Delegate given a sender, key, operation and items that returns a bool.
 */
namespace Rallato.Common.Broker
{
    public delegate bool GateKeeperHandler(object sender, string key, string operation, object[] item);
}
