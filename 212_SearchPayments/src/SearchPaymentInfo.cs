using System;
using Rallato.Common.Reports;

namespace SearchPayments
{
    /// <summary>
    /// Stores our form data so that the report can use it.
    /// </summary>
    internal class SearchPaymentInfo : ISearchPayment
    {
        /// <summary>
        /// A public Dates for the DateFrom
        /// </summary>
        public DateTime DateFrom { get; set; }

        /// <summary>
        /// A public bool for the AllDatesFrom
        /// </summary>
        public bool AllDatesFrom { get; set; }

        /// <summary>
        /// A public Dates for the DateTo
        /// </summary>
        public DateTime DateTo { get; set; }

        /// <summary>
        /// A public bool for the AllDatesTo
        /// </summary>
        public bool AllDatesTo { get; set; }

        /// <summary>
        /// A public Dates for the report date
        /// </summary>
        public DateTime ReportDate { get; set; }

        /// <summary>
        /// A public string for the check number
        /// </summary>
        public string CheckNum { get; set; }

        /// <summary>
        /// A public string for the bank number
        /// </summary>
        public string BankNum { get; set; }

        /// <summary>
        /// A public bool for the IncludeDentalCarriers
        /// </summary>
        public bool IncludeDentalCarriers { get; set; }

        /// <summary>
        /// A public bool for IncludeMedicalCarriers
        /// </summary>
        public bool IncludeMedicalCarriers { get; set; }

        // Use the getters and setters to set our <ALL> in the report.
        private string _insCarriersFrom;
        /// <summary>
        /// A string that gets and sets the Insurance carriers from.
        /// </summary>
        public string InsCarriersFrom
        {
            get
            {
                if (string.IsNullOrEmpty(_insCarriersFrom))
                {
                   return "<ALL>";
                }
                else
                {
                    return _insCarriersFrom;
                }
            }
            // The raw value is stored as given. An empty string is kept and only turns into
            // "<ALL>" when the property is read.
            set => _insCarriersFrom = value;
        }
        private string _insCarriersTo;

        /// <summary>
        /// A string that gets and sets the Insurance carriers to.
        /// </summary>
        public string InsCarriersTo
        {
            get
            {
                if (string.IsNullOrEmpty(_insCarriersTo))
                {
                    return "<ALL>";
                }
                return _insCarriersTo;
            }
            set => _insCarriersTo = value;
        }

        /// <summary>
        /// A public string for the AmountFrom
        /// </summary>
        public string AmountFrom { get; set; }

        /// <summary>
        /// A public string for the Amount to
        /// </summary>
        public string AmountTo { get; set; }

        /// <summary>
        /// A public string array for the PaymentTypes
        /// </summary>
        public string[] PaymentTypes { get; set; }

        /// <summary>
        /// A public string for the PracticeName
        /// </summary>
        public string PracticeName { get; set; }

        /// <summary>
        /// A public bool for IncludeHistory
        /// </summary>
        public bool IncludeHistory { get; set; }

        /// <summary>
        /// A public object for the ListData
        /// </summary>
        public object ListData { get; set; }
    }
}
