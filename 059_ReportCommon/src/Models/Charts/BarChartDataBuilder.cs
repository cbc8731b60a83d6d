using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Rallato.Common.Helpers;
using Newtonsoft.Json;
using Report.Common.Properties;

namespace Report.Common.Models.Charts
{
    public class BarChartDataBuilder : ChartDataBuilder
    {
        public BarChartDataBuilder()
        {
            ScriptTemplate = Resources.BarChartJsTemplate;
        }

        public ChartData Build(string name, string valueLabel, IEnumerable<ChartLegendData> legend, object[] data)
        {
            // A single series is wrapped as a one-element sequence of series and drawn with fresh
            // default options.
            return Build(name, valueLabel, legend, new[] { data }, BarChartOptions.Default);
        }

        public ChartData Build(string name, string valueLabel, IEnumerable<ChartLegendData> legend, IEnumerable<IEnumerable> data)
        {
            return Build(name, valueLabel, legend, data, BarChartOptions.Default);
        }

        public ChartData Build(string name, string valueLabel, IEnumerable<ChartLegendData> legend, IEnumerable<IEnumerable> data, BarChartOptions options)
        {
            // options is a struct parameter, so setting the axis label changes only this copy and
            // never the caller's value.
            options.YAxis.Label = valueLabel;
            // An empty label array makes the core overload treat the legend as custom and take
            // category labels from the first series.
            ChartData chartData = Build(name, Array.Empty<string>(), data, options);
            chartData.LegendPosition = ChartData.Position.Bottom;
            chartData.Legend = new List<ChartLegendData>(legend);
            chartData.IsCustomLegend = true;
            return chartData;
        }

        public ChartData Build(string name, string[] labels, object[] data, BarChartOptions options)
        {
            // new[] { data } is an object[][], which is also an object[], so the cast is what
            // selects the sequence overload.
            return Build(name, labels, (IEnumerable<IEnumerable>)new[] { data }, options);
        }

        public ChartData Build(string name, string[] labels, IEnumerable<IEnumerable> data, BarChartOptions options)
        {
            int precision = IsInteger(data) ? 0 : 2;

            // CanvasId keeps only ASCII letters and digits, e.g. "Sales by Month" becomes
            // "SalesbyMonthId"; IsCustomLegend is true only for a non-null, empty labels array.
            ChartData chartData = new()
            {
                Data = data,
                Name = name,
                CanvasId = Regex.Replace(name, "[^A-Za-z0-9]+", "") + "Id",
                IsCustomLegend = labels is { Length: 0 },
                MaxValue = GetMaxValueString(data) ?? string.Empty,
                IsGridCustomColors = options.IsGridCustomColors
            };

            // For a MaxValue of "1,234" this gives 4 digits and 1 punctuation mark.
            chartData.MaxValueNumberOfDigits = chartData.MaxValue.Count(char.IsDigit);
            chartData.MaxValueNumberPunctuations = chartData.MaxValue.Count(char.IsPunctuation);

            // The axis JSON inserted for YAxes and XAxes contains the tick callback, which itself
            // carries the FractionDigits and cultureName markers, so those two replacements must
            // run after the axes are inserted.
            chartData.Script = ScriptTemplate
                .Replace("/*#BarType*/", options.IsHorizontal ? "horizontalBar" : "bar")
                .Replace("/*#CanvasId*/", chartData.CanvasId)
                .Replace("/*#isCustomTicks*/", (!chartData.IsCustomLegend).ToString().ToLowerInvariant())
                .Replace("/*#Labels*/",
                    string.Join(",",
                        (labels is not { Length: > 0 } ? (data.FirstOrDefault() ?? Enumerable.Empty<object>()).OfType<object>() : labels)
                    .Select(l => JsonConvert.ToString(l.ToString(), '\'', StringEscapeHandling.EscapeHtml))))
                .Replace("/*#dataSets*/", BuildChartDataSetJson(data, options.Colors))
                .Replace("/*#YAxes*/", BuildAxes(options.YAxis, BarChartAxisOptions.DefaultBorderY, precision, options.IsHorizontal))
                .Replace("/*#XAxes*/", BuildAxes(options.XAxis, BarChartAxisOptions.DefaultBorderX, precision, options.IsHorizontal))
                .Replace("/*#FractionDigits*/", $"{precision}")
                .Replace("/*#cultureName*/", CultureInfo.CurrentCulture.Name)
                ;

            return chartData;
        }

        /// <summary>
        /// The runtime type of the first value in the first series picks the branch: int, decimal
        /// and double take the maximum of that type across every series, formatted for the current
        /// culture; any other type returns the first value's text rather than a maximum, and an
        /// empty first series gives null.
        /// </summary>
        private static string GetMaxValueString(IEnumerable<IEnumerable> data)
        {
            IEnumerable<object> dataList = (data.FirstOrDefault() ?? Enumerable.Empty<object>()).OfType<object>();
            object firstObject = dataList.FirstOrDefault();

            switch (firstObject)
            {
                case int _:
                    return data.SelectMany(d => d.OfType<int>()).Max().ToString("n0");
                case decimal _:
                    return data.SelectMany(d => d.OfType<decimal>()).Max().ToString("n");
                case double _:
                    return data.SelectMany(d => d.OfType<double>()).Max().ToString("n");
                default:
                    return dataList.FirstOrDefault()?.ToString();
            }
        }

        private string BuildChartDataSetJson(IEnumerable<IEnumerable> data, string[] colors)
        {
            List<string> dataSetsJson = new();

            int colorIndex = 0;
            foreach (ChartDataSet c in data
                .Select(dataSet => new ChartDataSet { Data = dataSet.OfType<object>().ToArray() }))
            {
                // With exactly one series, each bar takes its own colour from the palette; with
                // several, every bar of series k gets palette entry k, or "gray" when the palette
                // is null or too short.
                c.BackgroundColors = data.Count() != 1 ? Enumerable.Repeat(colors?.ElementAtOrDefault(colorIndex) ?? "gray", c.Data.Length).ToArray() : colors;
                dataSetsJson.Add(c.ToJson());

                colorIndex++;
            }

            return string.Join(",", dataSetsJson);
        }

        /// <summary>
        /// Each side gets two axes, the configured one and a border axis, sharing precision and
        /// stacking.
        /// </summary>
        private string BuildAxes(BarChartAxisOptions options, BarChartAxisOptions borderOptions, int precision, bool isHorizontal)
        {
            var builder = new List<string>
            {
                BuildAxis(new ChartAxis(options, precision, isHorizontal)),
                BuildAxis(new ChartAxis(borderOptions, precision, isHorizontal))
            };

            return string.Join(",", builder);
        }

        /// <summary>
        /// The callback is serialized as a quoted string; replacing the marker together with its
        /// quotes leaves a raw JavaScript function in the JSON.
        /// </summary>
        private string BuildAxis(ChartAxis chartAxis)
        {
            return chartAxis
                .ToJson()
                .Replace("\"/*#CallBackFunction*/\"", ChartTicks.DefaultCultureCallback);
        }

        private bool IsInteger(IEnumerable<IEnumerable> data)
        {
            return data.FirstOrDefault()?.OfType<object>().FirstOrDefault() is int;
        }
    }
}
