#region Using Statements

using Helper = Report.Common.Helpers.ReportDataXmlSerializationHelper;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using Report.Common.Models.Charts;

#endregion

namespace Report.ReferralAnalysis.Models
{
    /// <summary>
    /// Represents an ReferralAnalysis report.
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        #region Public Properties

        /// <summary>
        /// The ReferralAnalysis report options used to generate this report instance.
        /// </summary>
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        /// <summary>
        /// Stores referral information only created in referral mode
        /// </summary>
        [XmlElement("Referrals")]
        public List<ReferralData> Referrals{ get; set;}

        /// <summary>
        /// The grand-total row, using the same shape as the per-referral rows.
        /// </summary>
        [XmlElement("Total")]
        public ReferralData Total { get; set; }

        /// <summary>
        /// Serialised flag read by the report layout.
        /// </summary>
        [XmlElement("IsSeparateReferrals")]
        public bool IsSeparateReferrals { get; set; }
        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// Empty or null when charts are not included.
        /// </summary>
        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
        #endregion Public Properties
    }
}
