/*
 * Event data carrying the TransactionReceiptResponse of a completed transaction.
 */
using Brivino.Pos.Entities;
using System;

namespace Brivino.Pos.Core.Terminal
{
    public class TransactionCompleteEventArgs : EventArgs
    {
        public TransactionReceiptResponse Response { get; set; }
    }
}
