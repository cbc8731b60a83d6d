/*
 * Holds one recorded payment: its amount and refund amount, the patient, guarantor and provider,
 * payment type and date, and the card receipt.
 */
using System;
using Brivino.Core.Entities;

namespace Brivino.Pos.Entities
{
    public class Payment
    {
        public IDataId PaymentId { get; set; }
        public decimal Amount { get; set; }
        public decimal RefundAmount { get; set; }
        public int GuarantorId { get; set; }
        public int PatientId { get; set; }
        public string PatientName { get; set; }
        public string ProviderId { get; set; }
        public bool IsDorroRix { get; set; }
        public int EasyPayTransId { get; set; }
        public bool IsInHistory { get; set; }
        public short PaymentTypeId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// VoidRequest and RefundTransactionRequest carry lists of these payments next to a
        /// receipt.
        /// </summary>
        public CreditCardReceipt CreditCardReceipt { get; set; }
    }
}
