/*
 * Holds a void or refund validity flag and its error message.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.ReceiptDetail
{
    public class ValidateVoidRefundResponse
    {
        public bool IsValid { get; set; }

        public MessageDetails ErrorMessageDetails { get; set; }
    }
}
