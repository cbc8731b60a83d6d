using System;

namespace Rallato.LegacyReports.Data
{
    /// <summary>
    /// A report of the batch (admin.reports) as the report generators hand it back.
    /// </summary>
    public interface IReportsRecord
    {
        int ReportId { get; }
        string Name { get; }
        string Description { get; }
        DateTime Date { get; }
    }
}
