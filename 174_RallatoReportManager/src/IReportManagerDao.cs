/*
 * Defines the data-access contract that the report manager depends on. It covers setup and
 * cleanup, permission checks, report records and templates, packing and unpacking report archives,
 * exporting and converting files, and printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.PORep.Partners;
using Rallato.ReportManager.Core.Data;

namespace Rallato.ReportManager {
    public interface IReportManagerDao {
        void Setup();
        void Cleanup();

        bool CheckPasswordRights(EPermission eSecurityPermission);

        bool DoesUserHaveRight(EPermission eSecurityPermission);

        IEnhancedReport CreateReportRecord(ReportData data, string templateGUID);

        /// <summary>
        /// Packs the data as the given type and updates the report's record; returns whether this
        /// succeeded.
        /// </summary>
        bool CreateZeniFileAndUpdateReportRecord(IEnhancedReport report, object data, ERegisteredReportDataType dataType);

        /// <summary>
        /// The reload flag chooses whether the list is fetched again.
        /// </summary>
        IEnumerable<IEnhancedReport> GetReports(bool reload);

        IRegisteredReportTemplate GetReportTemplateInstance(RegisteredReportTemplateRecord reportTemplate);

        IEnumerable<RegisteredReportTemplateRecord> GetReportTemplates();

        DateTime GetTheServerTime();

        void ClearGeneratingStatus();

        bool Update(IEnhancedReport report);

        bool DeleteReports(List<IEnhancedReport> selectedReports);

        /// <summary>
        /// Unpacks to the named file; the overload below returns the bytes instead.
        /// </summary>
        bool UnpackZeni(string reportGuid, int reportId, string fileName);

        bool UnpackZeni(string reportGuid, int reportId, out byte[] stream);

        string GetExportFileName(ERegisteredReportDataType eType);

        bool MoveFile(string tempFileName, string fileName);

        bool ConvertHTML2PDF(string tempFileName, string fileName, ERegisteredReportDataType eReportType);

        string ConvertCSV2HTML(string fileName);

        bool GetPrinterSettings(out PrinterSettings printerSettings);

        bool PrintData(byte[] data, ERegisteredReportDataType eReportType, string description, PrinterSettings printerSettings);

        string GetTempFileName(IEnhancedReport report);

        void TrackReport(string title, string description);
    }
}
