using System.Xml.Serialization;

namespace Report.DailyProviderTransactions.Models
{
    using System;
    using System.Collections.Generic;

    using Report.Common.Models;

    /// <summary>
    /// Daily provider transactions report data.
    /// </summary>
    [Serializable]
    public class DailyProviderTransactionsReportData : ReportDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DailyProviderTransactionsReportData"/> class.
        /// </summary>
        public DailyProviderTransactionsReportData()
        {
            // Header is created up front so it is never null after construction, even when no
            // header data is set.
            Header = new ReportHeaderData();
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        [XmlElement(ElementName = "Options")]
        public ReportOptionsData Options { get; set; }

        /// <summary>
        /// Gets or sets the audit number.
        /// </summary>
        [XmlElement(ElementName = "AuditNumber")]
        public int AuditNumber { get; set; }

        /// <summary>
        /// Gets or sets the provider transactions.
        /// </summary>
        [XmlElement(ElementName = "Providers")]
        public List<ProviderTransaction> Providers { get; set; }

        /// <summary>
        /// Gets or sets the grand totals.
        /// </summary>
        [XmlElement(ElementName = "GrandTotals")]
        public Totals GrandTotals { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there are any transactions.
        /// </summary>
        [XmlElement(ElementName = "IsAnyTransactions")]
        public bool IsAnyTransactions { get; set; }

        /// <summary>
        /// Gets or sets the display date to print on report.
        /// </summary>
        [XmlElement(ElementName = "DisplayDate")]
        public string DisplayDate { get; set; }

        /// <summary>
        /// Gets or sets the report header.
        /// </summary>
        [XmlElement(ElementName = "Header")]
        public ReportHeaderData Header { get; set; }
    }
}
