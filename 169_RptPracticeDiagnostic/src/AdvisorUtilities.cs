using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using CrystalDecisions.CrystalReports.Engine;
using Rallato.crPrint;
using Rallato.Shared.Nondb;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Where the advisor's history copies are kept and how the history window opens them:
    /// Reports\AdvisorReports\Advisor{yyyyMMdd}\Advisor{yyyyMMddHHmm}.zip under the database
    /// folder, as the Daily Huddle (058) keeps its own under Reports\HuddleReports\Huddle....
    /// A zip holds the reports saved as Crystal report files (KPICoverPage.RPT,
    /// KPIKeyPerformance.RPT, KPIDetail.RPT; the huddle's MainHuddle.RPT).
    /// </summary>
    public static class AdvisorUtilities
    {
        private const string ADVISOR = "Advisor";

        public static string AdvisorReportFolder()
        {
            string folder = RegFuncs.GetDatabasePath() + "Reports\\" + ADVISOR + "Reports";
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The day's folder, created when missing.</summary>
        public static string GetAdvisorReportPath(DateTime reportTime)
        {
            string folder = AdvisorReportFolder() + "\\" + ADVISOR + reportTime.ToString("yyyyMMdd");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Zips the files that exist into the day's folder, named by the time.</summary>
        public static void ZipAdvisorFiles(List<string> files, DateTime reportTime)
        {
            string zipName = GetAdvisorReportPath(reportTime) + "\\" + ADVISOR + reportTime.ToString("yyyyMMddHHmm") + ".zip";
            using (ZipArchive zip = ZipFile.Open(zipName, File.Exists(zipName) ? ZipArchiveMode.Update : ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                        zip.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }
        }

        /// <summary>A day node's text, "MM/dd/yyyy", as its folder's date code "yyyyMMdd"; empty if it is no date.</summary>
        public static string ParseMonthYearString(string dayText)
        {
            DateTime day;
            return DateTime.TryParseExact(dayText, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                ? day.ToString("yyyyMMdd") : string.Empty;
        }

        /// <summary>A report's day and time, "MM/dd/yyyy hh:mm tt", as its file's time code "yyyyMMddHHmm"; empty if it is no date.</summary>
        public static string ParseDateString(string dateText)
        {
            DateTime time;
            return DateTime.TryParseExact(dateText, "MM/dd/yyyy hh:mm tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                ? time.ToString("yyyyMMddHHmm") : string.Empty;
        }

        /// <summary>Deletes the report's zip, and its day folder once that is empty.</summary>
        public static void DeleteReport(string path, string fileName)
        {
            string zipName = Path.Combine(path, fileName + ".zip");
            if (File.Exists(zipName))
                File.Delete(zipName);
            if (Directory.Exists(path) && Directory.GetFileSystemEntries(path).Length == 0)
                Directory.Delete(path);
        }

        /// <summary>
        /// Opens the saved reports of the zip in the print preview, in the order the reports print:
        /// each saved report holds its data, which is laid out again by the report's class.
        /// </summary>
        public static void PreviewReports(string path, string fileName, ReportTypes reportType)
        {
            string zipName = Path.Combine(path, fileName + ".zip");
            if (!File.Exists(zipName))
                return;
            string[] names = reportType == ReportTypes.PracticeAdvisor
                ? new[] { "KPICoverPage.RPT", "KPIKeyPerformance.RPT", "KPIDetail.RPT" }
                : new[] { "MainHuddle.RPT" };
            List<crReport> reports = new List<crReport>();
            using (ZipArchive zip = ZipFile.OpenRead(zipName))
            {
                foreach (string name in names)
                {
                    ZipArchiveEntry entry = zip.GetEntry(name);
                    if (entry == null)
                        continue;
                    DataSet data = new DataSet();
                    using (Stream stream = entry.Open())
                        data.ReadXml(stream);
                    crReport report = new crReport();
                    report.Populate(data, CreateReport(name), name);
                    reports.Add(report);
                }
            }
            if (reports.Count == 0)
                return;
            CR_Runner.ResetDialog();
            PrintPreviewDlg printDlg = CR_Runner.GetPrintPreviewDlg(reports.ToArray());
            printDlg.PreviewReport();
            printDlg.ClearMemory();
            foreach (crReport report in reports)
            {
                report.CrystalReport.Close();
                report.CrystalReport.Dispose();
            }
        }

        private static ReportClass CreateReport(string savedName)
        {
            switch (savedName)
            {
                case "KPICoverPage.RPT":
                    return new KpiCoverpage();
                case "KPIKeyPerformance.RPT":
                    return new KeyPerformance();
                case "KPIDetail.RPT":
                    return new KeyPrefDetail();
                default:
                    return new RptDailyHuddle.MainReport();
            }
        }
    }
}
