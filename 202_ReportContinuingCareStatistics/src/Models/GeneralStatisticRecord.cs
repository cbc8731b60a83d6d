/*
 * A single labelled row of statistics. It keeps the count both as a number and as text formatted
 * for the current culture, together with a percent string. The percent is either given by the
 * caller or worked out from a part and a whole.
 */
using System.Xml.Serialization;

namespace Report.ContinuingCareStatistics.Models
{
    public class GeneralStatisticRecord
    {
        public GeneralStatisticRecord()
        {
        }

        /// <summary>
        /// Uses the label itself as the alternative label.
        /// </summary>
        public GeneralStatisticRecord(string label, int recordTotal, int total) : this(label, recordTotal, total, label)
        {
        }

        /// <summary>
        /// Math.Max keeps the divisor at least 1, so a whole of 0 does not divide by zero. For
        /// example, 3 of 12 gives 0.25, which the "P" format shows as a percentage with two
        /// decimals by default.
        /// </summary>
        public GeneralStatisticRecord(string label, int recordTotal, int total, string alternativeLabel) : this(label, recordTotal, ((double)recordTotal / (double)System.Math.Max(total, 1)).ToString("P"), alternativeLabel)
        {
        }

        /// <summary>
        /// Unlike the computed-percent overload, this one sets the alternative label to an empty
        /// string.
        /// </summary>
        public GeneralStatisticRecord(string label, int total, string percent) : this(label, total, percent, string.Empty)
        {
        }

        public GeneralStatisticRecord(string label, int total, string percent, string alternativeLabel)
        {
            Label = label;
            TotalValue = total;
            // "N0" adds group separators and no decimals, so 1234 shows as 1,234 in en-US.
            Total = total.ToString("N0");
            Percent = percent;
            AlternativeLabel = alternativeLabel;
        }

        public string Label { get; set; }
        public string Total { get; set; }

        [XmlIgnore]
        public int TotalValue { get; set; }

        public string Percent { get; set; }

        [XmlIgnore]
        public bool IsChartData { get; set; }

        public string AlternativeLabel { get; set; }
    }
}
