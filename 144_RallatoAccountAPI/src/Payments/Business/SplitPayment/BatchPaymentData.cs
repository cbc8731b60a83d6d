using System;

namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
    /// <summary>
    /// Represents data for a batch payment.
    /// </summary>
    public class BatchPaymentData : IBatchPaymentData
    {
        /// <summary>
        /// Gets the date of the batch payment.
        /// </summary>
        public DateTime Date { get; private set; }

        /// <summary>
        /// Gets the provider ID of the batch payment.
        /// </summary>
        public string ProvId { get; private set; }

        /// <summary>
        /// Gets the patient name of the batch payment.
        /// </summary>
        public string PatName { get; private set; }

        /// <summary>
        /// Gets the payment amount of the batch payment.
        /// </summary>
        public decimal PayAmt { get; private set; }

        /// <summary>
        /// Gets the payment database ID of the batch payment.
        /// </summary>
        public int PaymentDBId { get; private set; }
        
        /// <summary>
        /// Gets the check number of the batch payment.
        /// </summary>
        public string CheckNum { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchPaymentData"/> class.
        /// </summary>
        /// <param name="date">The date of the payment.</param>
        /// <param name="provId">The provider ID.</param>
        /// <param name="patName">The patient name.</param>
        /// <param name="amt">The payment amount.</param>
        /// <param name="pmtId">The payment ID.</param>
        /// <param name="checkNum">The checkNum number.</param>
        public BatchPaymentData(DateTime date, string provId, string patName, decimal amt, int pmtId, string checkNum)
        {
            Date = date;
            ProvId = provId;
            PatName = patName;
            // The amount is stored as a magnitude, so a payment entered as -125.00 displays as
            // 125.00. The sign is lost and cannot be recovered from this object.
            PayAmt = Math.Abs(amt);
            PaymentDBId = pmtId;
            CheckNum = checkNum;
        }
    }
}
