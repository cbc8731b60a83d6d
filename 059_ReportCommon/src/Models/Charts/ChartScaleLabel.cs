/*
 * JSON model of an axis title; only the text and its visibility vary, while font size 9, black
 * colour, Segoe UI and normal style are fixed.
 */
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    public class ChartScaleLabel
    {
        [JsonProperty("fontSize")]
        public int FontSize => 9;
        
        [JsonProperty("labelString")]
        public string LabelString { get; set; }
        
        [JsonProperty("display")]
        public bool Display { get; set; }
        
        [JsonProperty("fontColor")]
        public string FontColor => "black";
        
        [JsonProperty("fontFamily")]
        public string FontFamily => "Segoe UI";
        
        [JsonProperty("fontStyle")]
        public string FontStyle => "normal";
    }
}
