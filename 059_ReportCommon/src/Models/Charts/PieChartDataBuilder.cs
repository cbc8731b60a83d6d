/*
 * Builds a pie-chart ChartData by filling the pie JavaScript template with labels, values, colours
 * and the current culture name, with the legend placed on the right.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Report.Common.Properties;

namespace Report.Common.Models.Charts
{
    public class PieChartDataBuilder : ChartDataBuilder
    {
        public PieChartDataBuilder()
        {
            ScriptTemplate = Resources.PieChartJsTemplate;
        }

        public ChartData Build(string name, string[] labels, IEnumerable dataSet, PieChartOptions options)
        {
            // Only spaces are removed, so other characters stay in the canvas id, unlike in the
            // bar builder.
            string canvasName = name.Replace(" ", "") + "Id";
            // Only int values reach the data marker, since OfType<int> drops values of any other
            // type. Colours are joined inside single quotes without escaping, e.g. red and blue
            // become 'red','blue'; a null colour array makes string.Join throw.
            return new ChartData
            {
                LegendPosition = ChartData.Position.Right,
                Script = ScriptTemplate
                    .Replace("/*#CanvasId*/", canvasName)
                    .Replace("/*#Labels*/", string.Join(",", labels.Select(l => JsonConvert.ToString(l, '\'', StringEscapeHandling.EscapeHtml))))
                    .Replace("/*#Data*/", string.Join(",", dataSet.OfType<int>()))
                    .Replace("/*#Colors*/", "'" + string.Join("','", options.Colors) + "'")
                    .Replace("/*#DefaultCulture*/", CultureInfo.CurrentCulture.Name),
                CanvasId = canvasName,
                Name = name
            };
        }
    }
}
