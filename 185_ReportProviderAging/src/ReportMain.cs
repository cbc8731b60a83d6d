/*
 * Registers the provider aging report with the host through metadata properties, a filter step and
 * a generation step. The filter step uses FilterModule and FilterView to collect options and
 * serialize them into settings entries. The generation step rebuilds options from those settings
 * with ReportModule's bindings and produces the data. The CSV flag in the options decides both the
 * template and the stream type.
 */
using Report.Common.ReportBase;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Report.ProviderAging.Models;
using Report.ProviderAging.Views;
using Report.ProviderAging.Properties;
using ReportData = Rallato.Common.Reports.ReportData;

namespace Report.ProviderAging
{
    public class ReportMain : BaseHTMLReportMain<ProviderAgingReport>, IMultiReportTemplate, IRegisteredReportTemplate, IReportTemplate
    {
        /// <summary>
        /// Search keywords exposed through Tags.
        /// </summary>
        private readonly List<string> _tags = new List<string>
        {
            "provider aging", "aging", "provider balance", "guarantor note", "credit balance", "over 120", "over 150", "over 180", "payments", "by provider"
        };

        public object Glyph => null;
        public IEnumerable<string> Tags => _tags;
        public string Category => "Management";
        public decimal Version => 1;
        public EPermission ESecurityPermission => EPermission.AgingReport;
        public override string Title => Resources.Title;

        public string GUID => "EB0B72F4-A10C-4B85-944C-5549E0A27A11";

        /// <summary>
        /// Always returns true. The data type and data come from the base helper, which
        /// deserializes ReportOptionsData using ReportModule's bindings.
        /// </summary>
        public bool GenerateReportFromSettings(
            byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings,
                new ReportModule());

            return true;
        }

        public bool GetReportSettings(out List<ReportData> dataItems)
        {
            var options = GetReportOptions<ReportOptionsData>(new FilterModule(), typeof(FilterView));
            dataItems = new List<ReportData>();

            // Null options yield an empty list and a false result.
            if (options != null)
            {
                dataItems.Add(
                    new ReportData
                    {
                        Settings = SerializeOptions(options),
                        Description = Title,
                    });

                // The first entry is serialized before IsCSVExport is set, so it keeps the options
                // as chosen. The second copy forces CSV, giving the extra " (data)" entry.
                if (options.IsDataFileGenerationRequired)
                {
                    options.IsCSVExport = true;

                    dataItems.Add(
                        new ReportData
                        {
                            Settings = SerializeOptions(options),
                            Description = Title + " (data)",
                        });
                }
            }

            return dataItems.Any();
        }

        /// <summary>
        /// Mirrors GetTemplate in ProviderAgingReport: the CSV flag selects the CSV stream, and
        /// other option types fall back to the base behavior.
        /// </summary>
        protected override ERegisteredReportDataType GetReportDataType<TOptions>(TOptions options)
        {
            if (options is ReportOptionsData reportOptionsData)
            {
                return reportOptionsData.IsCSVExport
                    ? ERegisteredReportDataType.CSVStream
                    : ERegisteredReportDataType.HTMLStream;
            }

            return base.GetReportDataType(options);
        }
    }
}
