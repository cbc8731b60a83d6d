using System;
using System.IO;
using System.Linq;
using Rallato.ReportManager.Core;
using Xunit;

namespace ReportManager.PAImportUtility.Tests
{
    public class PAConverterTests
    {
        [Fact]
        public void PAHistoryFileBecomesReportOfItsTemplateAndUnknownFileIsRefused()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "RALLATO}00003_" + Guid.NewGuid().ToString("N") + ".dr1");
            File.WriteAllBytes(file, new byte[] { 4, 5, 6 });
            var unknown = Path.Combine(dir, "OTHER}00099_x.dr1");
            File.WriteAllBytes(unknown, new byte[] { 1 });
            var manager = new ReportDataManager();
            var converter = new PAConverter(manager);

            string title = null;
            Assert.True(converter.Convert(file, (date, t) => title = t));
            var report = manager.GetReports(true).Single(r => r.Description == title);
            Assert.Equal("6740855E-9B83-47C7-8F5F-E9C2B0E968B8", report.SourceGUID);
            Assert.Equal(new byte[] { 4, 5, 6 }, report.ReportSettings);
            manager.Delete(report);

            Assert.False(converter.Convert(unknown, (date, t) => { }));
        }
    }
}
