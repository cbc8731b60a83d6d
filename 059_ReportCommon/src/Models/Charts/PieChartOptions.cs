/*
 * Pie-chart colours; Default takes a newly split copy of the default palette.
 */
namespace Report.Common.Models.Charts
{
    public struct PieChartOptions
    {
        public string[] Colors;

        public static PieChartOptions Default => new()
        {
            Colors = ChartColors.DefaultColors
        };
    }
}
