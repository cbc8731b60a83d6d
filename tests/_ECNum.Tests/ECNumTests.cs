using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ECNum;
using Xunit;

namespace ECNum.Tests
{
    // Install mode (/INST) runs as the installer starts it: a process in a folder holding cdanet1.ini,
    // whose DatabasePath names the folder of sysinfo.dbf; old files two levels under a drive root go.
    public class InstallModeTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "ecnum" + Guid.NewGuid().ToString("N"));
        private readonly string oldFile;

        public InstallModeTests()
        {
            Directory.CreateDirectory(work);
            File.WriteAllText(Path.Combine(work, "cdanet1.ini"), "[GENERAL]\nDatabasePath=" + work + "\n");
            oldFile = Path.Combine(work, "clminfo.dbf");
            File.WriteAllText(oldFile, "old");
        }

        public void Dispose() => Directory.Delete(work, true);

        private int RunInstall(byte[] sysinfo)
        {
            File.WriteAllBytes(Path.Combine(work, "sysinfo.dbf"), sysinfo);
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_ECNum.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" /INST") { WorkingDirectory = work, UseShellExecute = false };
            using (var p = Process.Start(psi)) { p.WaitForExit(120000); return p.ExitCode; }
        }

        [Fact]
        public void StoredNumberNotLower_Exit10_AndOldFilesDeleted()
        {
            var data = new byte[120];
            for (var i = 0; i < data.Length; i++) data[i] = (byte)' ';
            System.Text.Encoding.ASCII.GetBytes("000001").CopyTo(data, 101);
            Assert.Equal(10, RunInstall(data));
            Assert.False(File.Exists(oldFile));
        }

        [Fact]
        public void ShortSysinfo_Exit13_AndOldFilesKept()
        {
            Assert.Equal(13, RunInstall(new byte[50]));
            Assert.True(File.Exists(oldFile));
        }
    }

    public class DbFileSearchTests
    {
        [Fact]
        public void Search_ListsOldClaimFilesOnly()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ecnumsearch" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "noteinfo.cdx"), "");
            File.WriteAllText(Path.Combine(dir, "other.dbf"), "");
            try
            {
                using (var form = new DbFileSearch())
                {
                    form.Show();
                    var close = (Button)typeof(DbFileSearch).GetField("CloseBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    var sw = Stopwatch.StartNew();
                    while (!close.Enabled && sw.Elapsed.TotalSeconds < 120) Application.DoEvents();
                    var list = (ListView)typeof(DbFileSearch).GetField("FoundFilesListview", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    var found = 0;
                    foreach (ListViewItem item in list.Items)
                        if (((string)item.Tag).StartsWith(dir)) { found++; Assert.Equal("noteinfo.cdx", item.Text); }
                    Assert.Equal(1, found);
                }
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
