/*
 * Default palette read from a comma-separated resource and split again on every access.
 */
using Report.Common.Properties;

namespace Report.Common.Models.Charts
{
    internal static class ChartColors
    {
        internal static string[] DefaultColors => Resources.ChartColors.Split(',');
    }
}
