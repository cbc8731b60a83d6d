/*
 * Declares a parameterless call that produces an order id as a string.
 */
namespace Brivino.Pos.Core.Terminal
{
    public interface IOrderIdGenerator
    {
        string GenerateOrderId();
    }
}
