/*
 * JSON model of one bar series: its values, per-bar background colours and a border width fixed at
 * 0.
 */
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    public class ChartDataSet
    {
        [JsonProperty("label")]
        public string[] Labels { get; set; }

        [JsonProperty("data")]
        public object[] Data { get; set; }

        [JsonProperty("backgroundColor")]
        public string[] BackgroundColors { get; set; }

        [JsonProperty("borderWidth")]
        public int BorderWidth => 0;
    }
}
