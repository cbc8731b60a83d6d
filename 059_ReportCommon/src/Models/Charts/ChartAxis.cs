/*
 * JSON model of one chart axis, built from BarChartAxisOptions plus the precision and orientation
 * chosen by the bar builder.
 */
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    public class ChartAxis
    {
        public ChartAxis()
        {
        }

        public ChartAxis(BarChartAxisOptions options, int precision, bool isHorizontal)
        {
            BarPercentage = options.BarPercentage;
            Position = options.Position;
            // Axes are stacked for horizontal bar charts and unstacked for vertical ones.
            Stacked = isHorizontal;
            // The scale label is shown only when a non-blank label was given.
            ScaleLabel = new ChartScaleLabel
            {
                LabelString = options.Label,
                Display = !string.IsNullOrWhiteSpace(options.Label)
            };
            // Grid lines are drawn across the chart area exactly when they are displayed.
            Lines = new ChartGridLines
            {
                Display = options.DisplayGridLines,
                DrawOnChartArea = options.DisplayGridLines,
                DrawTicks = options.DisplayGridTicks,
                TickLength = options.GridTickLength
            };
            Ticks = new ChartTicks
            {
                Display = options.DisplayTick,
                MaxTicksLimit = options.MaxTicks,
                Precision = precision
            };
        }

        [JsonProperty("position")]
        public string Position { get; set; }

        [JsonProperty("barPercentage")]
        public double BarPercentage { get; set; }

        /// <summary>
        /// Fixed at 0.95 for every axis, unlike BarPercentage, which comes from the options.
        /// </summary>
        [JsonProperty("categoryPercentage")]
        public double CategoryPercentage => 0.95;

        [JsonProperty("stacked")]
        public bool Stacked { get; set; }

        [JsonProperty("scaleLabel")]
        public ChartScaleLabel ScaleLabel { get; set; }

        [JsonProperty("ticks")]
        public ChartTicks Ticks { get; set; }

        [JsonProperty("gridLines")]
        public ChartGridLines Lines { get; set; }
    }
}
