/*
 * JSON model of axis tick settings with fixed font settings, ticks beginning at zero and
 * auto-skipping.
 */
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    public class ChartTicks
    {
        [JsonProperty("fontSize")]
        public int FontSize => 9;

        [JsonProperty("fontStyle")]
        public string FontStyle => "normal";

        [JsonProperty("fontFamily")]
        public string FontFamily => "Segoe UI";

        [JsonProperty("fontColor")]
        public string FontColor => "black";

        [JsonProperty("display")]
        public bool Display { get; set; }

        [JsonProperty("beginAtZero")]
        public bool BeginAtZero => true;

        [JsonProperty("autoSkip")]
        public bool AutoSkip => true;

        [JsonProperty("precision")]
        public int Precision { get; set; }

        [JsonProperty("maxTicksLimit")]
        public int MaxTicksLimit { get; set; }

        /// <summary>
        /// Serialized as a quoted marker string that BuildAxis swaps for DefaultCultureCallback.
        /// </summary>
        [JsonProperty("callback")]
        public string Callback => "/*#CallBackFunction*/";

        /// <summary>
        /// Formats each tick value for the chart culture, with equal minimum and maximum fraction
        /// digits; the bar builder fills both markers after inserting the axes.
        /// </summary>
        [JsonIgnore]
        public static string DefaultCultureCallback => "function (value, _index, _values) { return value.toLocaleString('/*#cultureName*/', { minimumFractionDigits: /*#FractionDigits*/, maximumFractionDigits: /*#FractionDigits*/ }); }";
    }
}
