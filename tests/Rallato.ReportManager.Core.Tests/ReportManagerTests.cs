using System;
using System.IO;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.ReportManager.Core;
using Xunit;

namespace Rallato.ReportManager.Core.Tests
{
    public class ReportManagerTests
    {
        [Fact]
        public void BatchedReportIsCreatedListedGeneratedAndDeleted()
        {
            var manager = new ReportDataManager();
            var guid = Guid.NewGuid().ToString("N");
            var report = manager.Create(new ReportData { Description = "Test " + guid, Settings = new byte[] { 1, 2 } }, guid);
            Assert.Equal(EEnhancedReportStatus.Created, report.Status);
            Assert.Contains(manager.GetReports(true), r => r.Id == report.Id && r.SourceGUID == guid);

            report.ReportDataType = ERegisteredReportDataType.PDFStream;
            Assert.True(manager.Update(report, new byte[] { 7, 8, 9 }));
            var stored = manager.GetReports(true).Single(r => r.Id == report.Id);
            Assert.Equal("Ready", stored.StatusText);
            Assert.Equal(ERegisteredReportDataType.PDFFile, stored.ReportDataType);
            Assert.True(File.Exists(new Rallato.POAssist.Zeni.Reports.ReportZENIManager(guid).GetZeniFileName(report.Id)));

            Assert.True(manager.Delete(report));
            Assert.DoesNotContain(manager.GetReports(true), r => r.Id == report.Id);
        }

        [Fact]
        public void SavedReportFilesAreFoundByExtensionAndDate()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Reports"));
            File.WriteAllText(Path.Combine(dir, "Reports", "a.dr1"), "x");
            File.WriteAllText(Path.Combine(dir, "Reports", "b.txt"), "x");
            var info = new PAReportsInfo(new DirOption(dir), new DirectoryService());

            Assert.Equal(new[] { "a.dr1" }, info.EnumeratePAReportsFiles().Select(Path.GetFileName));
            Assert.True(info.GetIsAnyPAReports(DateTime.Today, DateTime.Today));
            Assert.False(info.GetIsAnyPAReports(DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)));
        }

        class DirOption : IOptionsProviderService
        {
            readonly string dir;
            public DirOption(string dir) { this.dir = dir; }
            public string GetOptionValue(OptionKey optionKey, string defaultValue) => optionKey == OptionKey.POAssist_UserSettingsDir ? dir : defaultValue;
            public bool GetIsKeyInitialized(OptionKey optionKey) => throw new NotSupportedException();
            public bool GetIsKeyInitialized(OptionSection optionSection, OptionKey optionKey) => throw new NotSupportedException();
            public bool GetOptionValue(OptionSection optionSection, OptionKey optionKey, bool defaultValue) => throw new NotSupportedException();
            public string GetOptionValue(OptionSection optionSection, OptionKey optionKey, string defaultValue) => throw new NotSupportedException();
            public int GetOptionValue(OptionSection optionSection, OptionKey optionKey, int defaultValue) => throw new NotSupportedException();
            public bool GetOptionValue(OptionKey optionKey, bool defaultValue) => throw new NotSupportedException();
            public int GetOptionValue(OptionKey optionKey, int defaultValue) => throw new NotSupportedException();
            public bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, string value) => throw new NotSupportedException();
            public bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, int value) => throw new NotSupportedException();
            public bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, bool value) => throw new NotSupportedException();
            public bool SetOptionValue(OptionKey optionKey, string value) => throw new NotSupportedException();
            public bool SetOptionValue(OptionKey optionKey, int value) => throw new NotSupportedException();
            public bool SetOptionValue(OptionKey optionKey, bool value) => throw new NotSupportedException();
        }
    }
}
