/*
 * Registers the Scheduled Production Forecast as an HTML report template. It supplies catalogue
 * metadata (tags, category "Analysis", version 1, a fixed GUID, the PrintPAReports permission and
 * a resource title). It generates the report from saved settings through ReportModule, and
 * collects settings through FilterModule and FilterView. It also adjusts the report culture so
 * negative currency uses a specific pattern.
 */
using Rallato.Common.Reports;
using ReportData = Rallato.Common.Reports.ReportData;
using Rallato.Common.Security;
using Ninject.Modules;
using Report.Common.ReportBase;
using Report.ScheduledProductionForecast.Models;
using System.Collections.Generic;
using System.Globalization;
using Report.ScheduledProductionForecast.Properties;

namespace Report.ScheduledProductionForecast
{
    public class ReportMain : BaseHTMLReportMain<ScheduledProductionForecastReport>, IStandardReportTemplate, IRegisteredReportTemplate, IReportTemplate
    {
        public IEnumerable<string> Tags
        {
            get
            {
                return this._tags;
            }
        }

        public object Glyph
        {
            get
            {
                return null;
            }
        }

        public string Category
        {
            get
            {
                return "Analysis";
            }
        }

        public decimal Version
        {
            get
            {
                return new decimal(1);
            }
        }

        public EPermission ESecurityPermission
        {
            get
            {
                return EPermission.PrintPAReports;
            }
        }

        public override string Title
        {
            get
            {
                return Resources.Title;
            }
        }

        public string GUID
        {
            get
            {
                return "FFEC3501-85D3-4D40-9711-C8F86F3D4076";
            }
        }

        /// <summary>
        /// Always returns true; the data type and data come from the base generic
        /// GenerateReportFromSettings using ReportOptionsData.
        /// </summary>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (ERegisteredReportDataType, object) tuple = this.GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
            eDataType = tuple.Item1;
            data = tuple.Item2;
            return true;
        }

        /// <summary>
        /// Returns false when the base GetReportSettings produced no settings; data is still
        /// assigned with the title as its description.
        /// </summary>
        public bool GetReportSettings(out ReportData data)
        {
            data = new ReportData
            {
                Description = this.Title,
                Settings = this.GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(Views.FilterView))
            };
            return data.Settings != null;
        }

        protected override CultureInfo BuildReportCultureInfo()
        {
            CultureInfo cultureInfo = base.BuildReportCultureInfo();
            // Pattern 0 shows negative currency in parentheses, as in ($n), instead of the
            // culture's default sign.
            cultureInfo.NumberFormat.CurrencyNegativePattern = 0;
            return cultureInfo;
        }

        /// <summary>
        /// Search keywords returned by Tags.
        /// </summary>
        private readonly List<string> _tags = new List<string>
        {
            "analysis",
            "appointment",
            "available",
            "days",
            "goal",
            "hours",
            "production",
            "provider",
            "schedule",
            "statistics",
            "time",
            "units",
            "unscheduled",
            "variance"
        };
    }
}
