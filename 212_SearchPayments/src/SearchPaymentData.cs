using System;
using Rallato.Common.Reports;

namespace SearchPayments
{
    /// <summary>
    /// Writeable class to store our from query data in.
    /// </summary>
    internal class SearchPaymentData : ISearchPaymentDataInterface
    {
        /// <summary>
        /// A public Dates for the date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// A public Dates for the Date Entered
        /// </summary>
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// A public string for the Patient Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A public string for the Subscriber
        /// </summary>
        public string Subscriber { get; set; }

        /// <summary>
        /// A public string for the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A public string for the Insurance Carrier
        /// </summary>
        public string InsuranceCarrier { get; set; }

        /// <summary>
        /// A public string for the bank number
        /// </summary>
        public string BankNumber { get; set; }

        /// <summary>
        /// A public string for the check number
        /// </summary>
        public string CheckNumber { get; set; }

        /// <summary>
        /// A public float for the amount
        /// </summary>
        public float Amount { get; set; }

        /// <summary>
        /// A public string for the payments provider
        /// </summary>
        public string Prov { get; set; }
    }
}
