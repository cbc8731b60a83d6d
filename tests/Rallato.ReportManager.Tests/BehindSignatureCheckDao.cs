using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.PORep.Partners;
using Rallato.ReportManager.Core.Data;

namespace Rallato.ReportManager.Tests
{
    /// <summary>
    /// The Report Manager's own DAO on the practice database, with what the test does in the user's and the
    /// signature check's place: a template record is instantiated as InstantiatePartnerComponent does once
    /// FDD_SFSK has passed (the check refuses every unsigned plug-in here), the print dialog answers with the
    /// default printer, the export dialog with the test's file name.
    /// </summary>
    internal class BehindSignatureCheckDao : IReportManagerDao
    {
        private readonly ReportManagerDao _dao = new ReportManagerDao();
        private readonly Dictionary<string, IRegisteredReportTemplate> _templates = new Dictionary<string, IRegisteredReportTemplate>();

        public string ExportFileName { get; set; }

        public IRegisteredReportTemplate GetReportTemplateInstance(RegisteredReportTemplateRecord reportTemplate)
        {
            if (reportTemplate == null)
                return null;
            if (!_templates.TryGetValue(reportTemplate.GUID, out var template))
            {
                var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, reportTemplate.AssemblyName));
                template = (IRegisteredReportTemplate)Activator.CreateInstance(assembly.GetType(reportTemplate.ClassName));
                _templates[reportTemplate.GUID] = template;
            }
            return template;
        }

        public bool GetPrinterSettings(out PrinterSettings printerSettings)
        {
            printerSettings = new PrinterSettings();
            return true;
        }

        public string GetExportFileName(ERegisteredReportDataType eType) => ExportFileName;

        public void Setup() => _dao.Setup();
        public void Cleanup() => _dao.Cleanup();
        public bool CheckPasswordRights(EPermission eSecurityPermission) => _dao.CheckPasswordRights(eSecurityPermission);
        public bool DoesUserHaveRight(EPermission eSecurityPermission) => _dao.DoesUserHaveRight(eSecurityPermission);
        public IEnhancedReport CreateReportRecord(ReportData data, string templateGUID) => _dao.CreateReportRecord(data, templateGUID);
        public bool CreateZeniFileAndUpdateReportRecord(IEnhancedReport report, object data, ERegisteredReportDataType dataType) => _dao.CreateZeniFileAndUpdateReportRecord(report, data, dataType);
        public IEnumerable<IEnhancedReport> GetReports(bool reload) => _dao.GetReports(reload);
        public IEnumerable<RegisteredReportTemplateRecord> GetReportTemplates() => _dao.GetReportTemplates();
        public DateTime GetTheServerTime() => _dao.GetTheServerTime();
        public void ClearGeneratingStatus() => _dao.ClearGeneratingStatus();
        public bool Update(IEnhancedReport report) => _dao.Update(report);
        public bool DeleteReports(List<IEnhancedReport> selectedReports) => _dao.DeleteReports(selectedReports);
        public bool UnpackZeni(string reportGuid, int reportId, string fileName) => _dao.UnpackZeni(reportGuid, reportId, fileName);
        public bool UnpackZeni(string reportGuid, int reportId, out byte[] stream) => _dao.UnpackZeni(reportGuid, reportId, out stream);
        public bool MoveFile(string tempFileName, string fileName) => _dao.MoveFile(tempFileName, fileName);
        public bool ConvertHTML2PDF(string tempFileName, string fileName, ERegisteredReportDataType eReportType) => _dao.ConvertHTML2PDF(tempFileName, fileName, eReportType);
        public string ConvertCSV2HTML(string fileName) => _dao.ConvertCSV2HTML(fileName);
        public bool PrintData(byte[] data, ERegisteredReportDataType eReportType, string description, PrinterSettings printerSettings) => _dao.PrintData(data, eReportType, description, printerSettings);
        public string GetTempFileName(IEnhancedReport report) => _dao.GetTempFileName(report);
        public void TrackReport(string title, string description) => _dao.TrackReport(title, description);
    }
}
