using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.Common.Models
{
    /// <summary>
    /// A summary section of a report: the period's summaries and the year-to-date ones, with their totals,
    /// and the text shown when the period has none.
    /// </summary>
    public class SummarySectionData
    {
        public SummarySectionData()
        {
        }

        public SummarySectionData(List<Summary> summaries, List<Summary> ytdSummaries, List<Summary> totals, List<Summary> ytdTotals)
            : this(null, null, summaries, ytdSummaries, totals, ytdTotals)
        {
        }

        public SummarySectionData(string title, string emptyLabel, List<Summary> summaries, List<Summary> ytdSummaries, List<Summary> totals, List<Summary> ytdTotals)
        {
            Title = title;
            EmptyLabel = emptyLabel;
            Summaries = summaries;
            YtdSummaries = ytdSummaries;
            Totals = totals;
            YtdTotals = ytdTotals;
        }

        public string Title { get; set; }

        public string EmptyLabel { get; set; }

        [XmlArray("Summaries"), XmlArrayItem("Summary")]
        public List<Summary> Summaries { get; set; } = new List<Summary>();

        [XmlArray("YtdSummaries"), XmlArrayItem("Summary")]
        public List<Summary> YtdSummaries { get; set; } = new List<Summary>();

        [XmlArray("Totals"), XmlArrayItem("Summary")]
        public List<Summary> Totals { get; set; } = new List<Summary>();

        [XmlArray("YtdTotals"), XmlArrayItem("Summary")]
        public List<Summary> YtdTotals { get; set; } = new List<Summary>();
    }
}
