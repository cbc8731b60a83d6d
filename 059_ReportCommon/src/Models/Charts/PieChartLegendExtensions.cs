using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    /// <summary>
    /// The pie chart whose slices a custom legend names (202's continuing care pies, 261's goals and hours pies):
    /// one value a slice, in the default colors, the legend shown beside the chart.
    /// </summary>
    public static class PieChartLegendExtensions
    {
        public static ChartData Build(this PieChartDataBuilder builder, string name, IEnumerable<ChartLegendData> legend, IEnumerable values)
        {
            string canvasName = name.Replace(" ", "") + "Id";
            var legendList = legend.ToList();
            var slices = values.Cast<object>()
                .Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            var colors = ChartColors.DefaultColors;
            for (int i = 0; i < legendList.Count; i++)
                if (legendList[i].Color == null && !legendList[i].IsTotal)
                    legendList[i].Color = colors[i % colors.Length];
            return new ChartData
            {
                LegendPosition = ChartData.Position.Right,
                IsCustomLegend = true,
                Legend = legendList,
                Script = builder.ScriptTemplate
                    .Replace("/*#CanvasId*/", canvasName)
                    .Replace("/*#Labels*/", string.Join(",", legendList.Where(l => !l.IsTotal).Select(l => JsonConvert.ToString(l.Label, '\'', StringEscapeHandling.EscapeHtml))))
                    .Replace("/*#Data*/", string.Join(",", slices))
                    .Replace("/*#Colors*/", "'" + string.Join("','", colors) + "'")
                    .Replace("/*#DefaultCulture*/", CultureInfo.CurrentCulture.Name),
                CanvasId = canvasName,
                Name = name
            };
        }
    }
}
