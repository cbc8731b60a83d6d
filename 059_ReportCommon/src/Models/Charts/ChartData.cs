/*
 * Output of the chart builders: the finished script, canvas id, legend settings and counts taken
 * from the formatted maximum value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.Common.Models.Charts
{
    public class ChartData
    {
        public string Name { get; set; }

        public string CanvasId { get; set; }

        /// <summary>
        /// Template text with every marker already replaced.
        /// </summary>
        public string Script { get; set; }

        public bool IsCustomLegend { get; set; }

        public Position LegendPosition { get; set; }

        public string MaxValue { get; set; }

        /// <summary>
        /// Counts of digit and punctuation characters in MaxValue, set by the bar builder.
        /// </summary>
        public int MaxValueNumberOfDigits { get; set; }
        public int MaxValueNumberPunctuations { get; set; }

        /// <summary>
        /// Raw series are not written to XML.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IEnumerable> Data { get; set; }

        [XmlElement("Legend")]
        public List<ChartLegendData> Legend { get; set; }

        public bool IsGridCustomColors { get; set; }

        [XmlElement("Colors")]
        public List<ChartLegendData> Colors { get; set; }

        public enum Position
        {
            Bottom,
            Right
        }
    }
}
