using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CareCreditAPI
{
    /// <summary>Asks for the transactions made on the financing page of one application.</summary>
    [DataContract]
    public class PullbackRequestBody : JsonMessage
    {
        [DataMember(Name = "referenceId")]
        public string ReferenceId { get; set; }
    }

    /// <summary>The transactions made on the financing page; none when the patient got no financing.</summary>
    [DataContract]
    public class PullbackResponse : JsonMessage
    {
        [DataMember(Name = "responseCode")]
        public int ResponseCode { get; set; }

        [DataMember(Name = "responseDesc")]
        public string ResponseDesc { get; set; }

        [DataMember(Name = "transactionDetails")]
        public List<TransactionDetails> TransactionDetails { get; set; }

        /// <summary>True when the page made at least one transaction.</summary>
        public bool TransactionExecuted()
        {
            return TransactionDetails != null && TransactionDetails.Count > 0;
        }
    }

    /// <summary>One purchase or refund made on the financing page.</summary>
    [DataContract]
    public class TransactionDetails : JsonMessage
    {
        [DataMember(Name = "transactionType")]
        public string TransactionType { get; set; }

        [DataMember(Name = "transactionStatus")]
        public string TransactionStatus { get; set; }

        [DataMember(Name = "purchaseAmt")]
        public double PurchaseAmt { get; set; }

        [DataMember(Name = "refundAmt")]
        public double RefundAmt { get; set; }

        [DataMember(Name = "practiceMemo")]
        public string PracticeMemo { get; set; }

        [DataMember(Name = "promoCode")]
        public string PromoCode { get; set; }

        /// <summary>
        /// An approved transaction of the kind the page was opened for: a purchase on the Purchase
        /// page, a refund on the Refund page; any approved one elsewhere.
        /// </summary>
        public bool IsTransactionApproved(LandingPage landingPage)
        {
            if (!string.Equals(TransactionStatus, "Approved", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            switch (landingPage)
            {
                case LandingPage.Purchase:
                    return string.Equals(TransactionType, "PURCHASE", StringComparison.OrdinalIgnoreCase);
                case LandingPage.Refund:
                    return string.Equals(TransactionType, "REFUND", StringComparison.OrdinalIgnoreCase);
                default:
                    return true;
            }
        }
    }
}
