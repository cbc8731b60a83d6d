/*
 * Base for chart builders that holds the script template; Bar() and Pie() each create one shared
 * instance on the first call and return it afterwards.
 */
namespace Report.Common.Models.Charts
{
    public abstract class ChartDataBuilder
    {
        private static BarChartDataBuilder _barBuilder;
        private static PieChartDataBuilder _pieBuilder;

        public static BarChartDataBuilder Bar()
        {
            return _barBuilder ?? (_barBuilder = new BarChartDataBuilder());
        }

        public static PieChartDataBuilder Pie()
        {
            return _pieBuilder ?? (_pieBuilder = new PieChartDataBuilder());
        }

        public string ScriptTemplate { get; set; }
    }
}
