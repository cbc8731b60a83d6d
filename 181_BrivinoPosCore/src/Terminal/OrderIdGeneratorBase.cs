/*
 * Implements IOrderIdGenerator by delegating to the static OrderIdGenerator.
 */
using Brivino.Pos.Core.Terminal;

namespace Brivino.Pos.Core.Terminal
{
    public class OrderIdGeneratorBase : IOrderIdGenerator
    {
        public string GenerateOrderId()
        {
            return OrderIdGenerator.GenerateOrderId();
        }
    }
}
