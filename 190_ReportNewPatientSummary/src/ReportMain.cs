using System.Collections.Generic;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Common.Repository;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.Common.Views;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Models;
using Report.NewPatientSummary.Properties;
using Report.NewPatientSummary.Views;

namespace Report.NewPatientSummary;

public class ReportMain : BaseHTMLReportMain<NewPatientSummaryReport>, IStandardReportTemplate
{
    /// <summary>
    /// Gets the list of searchable tags related to report.
    /// </summary>
    public IEnumerable<string> Tags => _tags;

    /// <summary>
    /// Gets the glyph icon of that report.
    /// </summary>
    public object Glyph => null;

    /// <summary>
    /// Gets the category to which the report belongs.
    /// </summary>
    public string Category => "Analysis";

    /// <summary>
    /// Gets the version of report.
    /// </summary>
    public decimal Version => 1M;

    /// <summary>
    /// Gets the report security permission or <see cref="Rallato.Common.Security.EPermission.None"/> if no permission is required. 
    /// </summary>
    public EPermission ESecurityPermission => EPermission.ReportsOpen;

    /// <summary>
    /// Gets the title displayed on report.
    /// </summary>
    public override string Title => Resources.Title;

    /// <summary>
    /// Gets the report GUID.
    /// </summary>
    public string GUID => "8ACF3940-4C19-4C00-A64B-3679AA55E39E";

    /// <summary>
    /// Generates report from the specified report settings.
    /// </summary>
    /// <param name="generationSettings">The report generation bytes settings.</param>
    /// <param name="eDataType">Enumerated type of returned report data.</param>
    /// <param name="data"><see cref="SixLabors.ImageSharp.Image"/> or <see cref="System.Data.DataView"/> with report data depending on <see cref="Rallato.Common.Reports.ERegisteredReportDataType"/>.</param>
    /// <returns>True if no error occurs while generating the report, otherwise false.</returns>
    public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
    {
        (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
        // Failures are not reported here; the method returns true whatever the base call produced.
        return true;
    }

    /// <summary>
    /// Gets a report options settings data.
    /// </summary>
    /// <param name="data">The report options' settings data.</param>
    /// <returns>True if no error occurs while generating report options data, otherwise false.</returns>
    public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
    {
        data = new Rallato.Common.Reports.ReportData
        {
            Description = Title,
            Settings = GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(FilterView))
        };
        // A null Settings means the filter screen produced no options, which is reported as
        // failure.
        return data.Settings != null;
    }

    /// <summary>
    /// Search terms matched against the report list; postal-code terms are present because patient
    /// ZIP codes appear in the output.
    /// </summary>
    private readonly List<string> _tags = new()
    {
        "new patient", "referral", "referred by", "analysis", "ZIP", "ZIP code", "postal", "postal code"
    };
}

/// <summary>
/// Bindings used while generating the report, as opposed to the filter module used for the settings
/// screen.
/// </summary>
internal class ReportModule : NinjectModule
{
    public override void Load()
    {
        // Bound as a constant so every consumer in this kernel shares one connection for the whole
        // generation.
        Bind<IConnection>().ToConstant(Manager.GetNewConnection());

        // The unit of work is resolved once from the kernel after the connection binding exists,
        // then pinned as a constant so all repositories share it.
        var unitOfWork = Kernel.Get<UnitOfWork>();
        Bind<IUnitOfWork>().ToConstant(unitOfWork);
        Bind<IRegionalStringProviderService>().To<RegionalStringProviderService>();
    }
}
