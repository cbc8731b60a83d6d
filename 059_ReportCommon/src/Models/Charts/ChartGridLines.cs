/*
 * JSON model of an axis's grid-line settings, filled by ChartAxis from the display flags and tick
 * length in the axis options.
 */
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    public class ChartGridLines
    {
        [JsonProperty("display")]
        public bool Display { get; set; }

        [JsonProperty("drawOnChartArea")]
        public bool DrawOnChartArea { get; set; }

        [JsonProperty("drawTicks")]
        public bool DrawTicks { get; set; }

        [JsonProperty("tickMarkLength")]
        public int TickLength { get; set; }
    }
}
