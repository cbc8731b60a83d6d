/*
 * One row of report output, also used for the total. It holds the count plus display strings for
 * name, prefix, production, average and percentage. ReferralProductionValue is marked XmlIgnore,
 * so only its display text reaches the XML.
 */
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist.Common;
using Report.ReferralAnalysis.Data;
using Report.Common.Properties;
using System.Xml.Serialization;

namespace Report.ReferralAnalysis.Models
{
    public class ReferralData
    {
        #region Public Properties

        public string DisplayName { get; set; }

        public string DisplayNamePrefix { get; set; }

        public int ReferralCount { get; set; }

        public string ReferralProductionDisplay { get; set; }

        [XmlIgnore]
        public decimal ReferralProductionValue { get; set; }
        public string AverageProductionDisplay { get; set; }
        public string ProductionPercentageDisplay { get; set; }

        #endregion

    }
}
