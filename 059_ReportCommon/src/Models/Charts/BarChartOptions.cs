/*
 * Value-type option sets for bar charts; each static Default property builds a new value on every
 * access, so changing a returned copy never alters later defaults.
 */
namespace Report.Common.Models.Charts
{
    public struct BarChartOptions
    {
        public bool IsGridCustomColors;

        /// <summary>
        /// Label is set by the legend Build overload from its valueLabel argument.
        /// </summary>
        public BarChartAxisOptions YAxis;
        public BarChartAxisOptions XAxis;
        public bool IsHorizontal;

        public string[] Colors;

        public static BarChartOptions Default => new()
        {
            YAxis = BarChartAxisOptions.DefaultY,
            XAxis = BarChartAxisOptions.DefaultX,
            IsHorizontal = false,
            Colors = ChartColors.DefaultColors
        };
    }

    public struct BarChartAxisOptions
    {
        public string Label;

        public string Position;

        public double BarPercentage;

        public bool DisplayTick;

        public int MaxTicks;

        public bool DisplayGridLines;

        public bool DisplayGridTicks;

        public int GridTickLength;

        /// <summary>
        /// Fields not listed keep their default, so this X axis hides tick labels, grid lines and
        /// grid ticks and has MaxTicks 0.
        /// </summary>
        public static BarChartAxisOptions DefaultX => new()
        {
            Position = "bottom",
            BarPercentage = 0.95,
            GridTickLength = 10
        };

        public static BarChartAxisOptions DefaultY => new()
        {
            Position = "left",
            BarPercentage = 0.95,
            DisplayTick = true,
            MaxTicks = 6,
            DisplayGridLines = true,
            DisplayGridTicks = true,
            GridTickLength = 10
        };

        /// <summary>
        /// The border axes sit on the opposite sides, top and right, and the bar builder adds one
        /// beside each main axis.
        /// </summary>
        public static BarChartAxisOptions DefaultBorderX => new()
        {
            Position = "top",
            BarPercentage = 0.95,
            GridTickLength = 10
        };

        /// <summary>
        /// Unlike DefaultY, tick labels are hidden, at most one tick is allowed and the grid tick
        /// length is 1.
        /// </summary>
        public static BarChartAxisOptions DefaultBorderY => new()
        {
            Position = "right",
            BarPercentage = 0.95,
            MaxTicks = 1,
            DisplayGridLines = true,
            DisplayGridTicks = true,
            GridTickLength = 1
        };
    }
}
