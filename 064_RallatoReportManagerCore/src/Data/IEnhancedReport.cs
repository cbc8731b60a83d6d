/*
 * Declares the contract for a stored enhanced report. Its key, three timestamps, description,
 * settings bytes, source GUID, status and data type are read-write, and only StatusText is
 * read-only.
 */
using Rallato.Persist.Common;
using Rallato.Common.Reports;
using System;

namespace Rallato.ReportManager.Core.Data
{
    public interface IEnhancedReport : IPersistData
    {
        int Id { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime StatusDate { get; set; }

        DateTime GenerateDate { get; set; }

        string Description { get; set; }

        string StatusText { get; }

        byte[] ReportSettings { get; set; }

        string SourceGUID { get; set; }

        EEnhancedReportStatus Status { get; set; }

        ERegisteredReportDataType ReportDataType { get; set; }
    }
}
