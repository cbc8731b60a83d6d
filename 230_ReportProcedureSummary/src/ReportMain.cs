/*
 * Entry point of the report. It publishes catalogue metadata and wires two workflows.
 * GetReportSettings shows FilterView with FilterModule and returns the chosen options.
 * GenerateReportFromSettings turns stored settings into ReportOptionsData through the base class,
 * with ReportModule supplying the connection and unit of work.
 */
using Report.Common.ReportBase;
using Report.ProcedureSummary.Models;
using Report.ProcedureSummary.Properties;
using Report.ProcedureSummary.Views;
using System.Collections.Generic;
using Ninject;
using Ninject.Modules;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Resources = Report.ProcedureSummary.Properties.Resources;
using ReportData = Rallato.Common.Reports.ReportData;

namespace Report.ProcedureSummary
{
    public class ReportMain
        : BaseHTMLReportMain<ProcedureSummaryReport>, IStandardReportTemplate
    {
        private readonly List<string> _tags = new List<string>
            {
                @"procedure",
                @"procedure codes",
                @"production",
                @"YTD",
                @"quantity",
                @"average",
                @"by provider",
            };

        public object Glyph => null;

        public IEnumerable<string> Tags => this._tags;

        public string Category => @"Management";

        public decimal Version => 1M;

        public EPermission ESecurityPermission => EPermission.ReportsOpen;

        public string GUID => @"6740855E-9B83-47C7-8F5F-E9C2B0E968B8";

        public override string Title => Resources.Title;

        /// <summary>
        /// Always returns true; the outcome travels in eDataType and data.
        /// </summary>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());

            return true;
        }

        /// <summary>
        /// ReportData here is the alias above, not the report's XML model. The method returns false
        /// when no settings came back.
        /// </summary>
        public bool GetReportSettings(out ReportData data)
        {
            data = new ReportData
                       {
                           Description = Title,
                           Settings = GetReportSettings<ReportOptionsData>(
                               new FilterModule(),
                               typeof(FilterView))
                       };
            return data.Settings != null;
        }
    }

    internal class ReportModule : NinjectModule
    {
        public override void Load()
        {
            // ToConstant binds this single connection, created when the module loads, for every
            // request in this kernel.
            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Rallato.Persist.Core.Manager.GetNewConnection());
            // Resolved only after the connection binding exists. It is then bound as a constant,
            // so every IUnitOfWork request gets this same instance.
            var data = Kernel.Get<Data.UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant(data);
        }
    }
}
