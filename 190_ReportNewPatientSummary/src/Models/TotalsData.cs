using System;
using System.Xml.Serialization;
using Rallato.Common.Helpers;
using Report.Common.Models;

namespace Report.NewPatientSummary.Models
{
    /// <summary>
    /// Patient breakdown gathered information
    /// </summary>
    [Serializable]
    public class TotalsData
    {
        /// <summary>
        /// Gets or sets new patients count
        /// </summary>
        public string NewPatientsCount { get; set; }

        /// <summary>
        /// Gets or sets Currency Unrounded new patients count
        /// </summary>
        [XmlIgnore]
        public int NewPatientsCountValue { get; set; }

        /// <summary>
        /// Gets or sets total planned Tx amount
        /// </summary>
        public string TxPalnedAmount { get; set; }

        /// <summary>
        /// Gets or sets total planned Tx amount
        /// </summary>
        [XmlIgnore]
        public decimal TxPalnedAmountValue { get; set; }

        /// <summary>
        /// Gets or sets completed amount
        /// </summary>
        public string CompletedAmount { get; set; }

        /// <summary>
        /// Gets or sets Currency Unrounded completed amount
        /// </summary>
        [XmlIgnore]
        public decimal CompletedAmountValue { get; set; }

        /// <summary>
        /// Gets or sets patient payments amount
        /// </summary>
        public string PatientPaymentsAmount { get; set; }

        /// <summary>
        /// Gets or sets Currency Unrounded patient payments amount
        /// </summary>
        [XmlIgnore]
        public decimal PatientPaymentsAmountValue { get; set; }

        /// <summary>
        /// Gets or sets insurance payments amount
        /// </summary>
        public string InsurancePaymentsAmount { get; set; }

        /// <summary>
        /// Gets or sets Currency Unrounded insurance payments amount
        /// </summary>
        [XmlIgnore]
        public decimal InsurancePaymentsAmountValue { get; set; }

        /// <summary>
        /// Gets or sets total payment amount
        /// </summary>
        public string TotalPaymentsAmount { get; set; }

        /// <summary>
        /// Gets or sets Currency Unrounded total payment amount
        /// </summary>
        [XmlIgnore]
        public decimal TotalPaymentsAmountValue { get; set; }
    }
}
