/*
 * Holds the general statistics section: three lists of GeneralStatisticRecord, for patients,
 * continuing care and providers, plus chart data. All of them start empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models.Charts;
using Report.ContinuingCareStatistics.Properties;

namespace Report.ContinuingCareStatistics.Models
{
    public class GeneralStatisticData
    {
        public GeneralStatisticData()
        {
            PatientData = new List<GeneralStatisticRecord>();
            ContinuingCareData = new List<GeneralStatisticRecord>();
            ProviderData = new List<GeneralStatisticRecord>();
            Charts = new List<ChartData>();
        }

        public List<GeneralStatisticRecord> PatientData { get; set; }

        public List<GeneralStatisticRecord> ContinuingCareData { get; set; }

        public List<GeneralStatisticRecord> ProviderData { get; set; }

        /// <summary>
        /// Only Charts has an explicit element name; the three lists are serialized under their
        /// property names.
        /// </summary>
        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }

    }
}
