/*
 * A serializable exception whose only constructor takes a message string.
 */
using System;

namespace Brivino.Pos.Worldpay.Core.Receipt
{
    [Serializable]
    public class TriPosReceiptConverterException : Exception
    {
        public TriPosReceiptConverterException(string message) : base(message)
        {
        }
    }
}
