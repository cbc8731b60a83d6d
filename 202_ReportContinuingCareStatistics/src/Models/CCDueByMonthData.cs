/*
 * Serializable container for the due-by-month section: per-month rows, a totals row, a no-data
 * flag and chart data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models.Charts;
using Report.ContinuingCareStatistics.Properties;

namespace Report.ContinuingCareStatistics.Models
{
    [Serializable]
    public class CCDueByMonthData
    {
        /// <summary>
        /// TotalsRecord and Charts start non-null; Records stays null until it is assigned.
        /// </summary>
        public CCDueByMonthData()
        {
            TotalsRecord = new CCDueByMonthRecord();
            Charts = new List<ChartData>();
        }

        [XmlElement("Records")]
        public CCDueByMonthRecord[] Records { get; set; }

        [XmlElement("TotalsRecord")]
        public CCDueByMonthRecord TotalsRecord { get; set; }

        [XmlElement("HasNoData")]
        public bool HasNoData { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
