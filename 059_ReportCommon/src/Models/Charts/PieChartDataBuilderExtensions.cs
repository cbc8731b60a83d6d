using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    /// <summary>
    /// The pie chart built from a legend and a data series (101's A/R balances): the legend's labels name the
    /// slices, the first series gives their values.
    /// </summary>
    public static class PieChartDataBuilderExtensions
    {
        public static ChartData Build(this PieChartDataBuilder builder, string name, IEnumerable<ChartLegendData> legend, IEnumerable<IEnumerable> data, PieChartOptions options)
        {
            string canvasName = name.Replace(" ", "") + "Id";
            var values = (data.FirstOrDefault() ?? new object[0]).Cast<object>()
                .Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            return new ChartData
            {
                LegendPosition = ChartData.Position.Right,
                Script = builder.ScriptTemplate
                    .Replace("/*#CanvasId*/", canvasName)
                    .Replace("/*#Labels*/", string.Join(",", legend.Select(l => JsonConvert.ToString(l.Label, '\'', StringEscapeHandling.EscapeHtml))))
                    .Replace("/*#Data*/", string.Join(",", values))
                    .Replace("/*#Colors*/", "'" + string.Join("','", options.Colors) + "'")
                    .Replace("/*#DefaultCulture*/", CultureInfo.CurrentCulture.Name),
                CanvasId = canvasName,
                Name = name
            };
        }
    }
}
