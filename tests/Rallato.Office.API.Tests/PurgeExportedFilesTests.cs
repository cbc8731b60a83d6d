using System;
using System.IO;
using Rallato.Office.API.Forms;
using Rallato.Office.API.Managers;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The "Purge Exported Files" recurring task (262): with its dialog's defaults (every export type
    // older than one month) the run deletes the old exports in the common folder's Doc\Exports and keeps
    // the recent ones.
    public class PurgeExportedFilesTests
    {
        [Fact]
        public void ExportsOlderThanAMonthArePurged()
        {
            string exports = Path.Combine(RegFuncs.GetCommonPath(), "Doc", "Exports");
            bool made = !Directory.Exists(exports);
            Directory.CreateDirectory(exports);
            string old = Path.Combine(exports, "purge262_old.out"), recent = Path.Combine(exports, "purge262_new.log");
            try
            {
                File.WriteAllText(old, "letter");
                File.SetCreationTime(old, DateTime.Now.AddMonths(-2));
                File.SetLastWriteTime(old, DateTime.Now.AddMonths(-2));
                File.WriteAllText(recent, "report");

                var manager = new PurgeExportedFilesManager();
                OfficeReportsTests.PressWhenShown<PurgeExportedFilesForm>("OKBtn");
                Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
                Assert.True(manager.ProcessTask(settings, (level, text) => { }, () => { }));

                Assert.False(File.Exists(old));
                Assert.True(File.Exists(recent));
            }
            finally
            {
                File.Delete(old);
                File.Delete(recent);
                if (made)
                    Directory.Delete(exports, true);
            }
        }
    }
}
