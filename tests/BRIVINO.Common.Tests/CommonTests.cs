using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace BRIVINO.Common.Tests
{
    public class CommonTests
    {
        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        [Fact]
        public void InstallAndDataPathsComeFromTheSuiteSettingsAndAMissingOneIsReported()
        {
            const string keyPath = @"Software\Pelnero Dental Systems, Inc.\PELNERO\GENERAL";
            var key = Registry.CurrentUser.CreateSubKey(keyPath);
            try
            {
                key.SetValue("EXEPATH", "/opt/pelnero");
                key.SetValue("PATH", "/srv/pelnero/data");
                var manager = new PelneroManager();
                Assert.Equal("/opt/pelnero", manager.GetPelneroInstallPath());
                Assert.Equal("/srv/pelnero/data", manager.GetPelneroDataPath());
                var e = Assert.Throws<Exception>(() => manager.GetPelneroBetaStatus());
                Assert.Equal("No Pelnero registry entries found.", e.InnerException.Message);
            }
            finally
            {
                key.DeleteValue("EXEPATH", false);
                key.DeleteValue("PATH", false);
            }
        }

        [Fact]
        public void IniValuesAndSectionsAreReadAndAMissingFileIsRefused()
        {
            var file = Path.Combine(NewFolder(), "node.ini");
            File.WriteAllText(file, "[Server]\nHost = dh01\nPort=8080\n[Other]\nA=1\n");
            var ini = new IniFileAccess(file);
            Assert.Equal("dh01", ini.ReadString("Server", "Host"));
            Assert.Equal(new[] { "Host = dh01", "Port=8080" }, ini.ReadSection("Server"));
            Assert.Throws<FileNotFoundException>(() => new IniFileAccess(file + ".missing"));
        }

        [Fact]
        public void DirectoryTreeIsCopiedKeepingExistingFilesUnlessOverwritten()
        {
            string source = NewFolder(), target = NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "plugins"));
            File.WriteAllText(Path.Combine(source, "plugins", "a.dll"), "new");
            File.WriteAllText(Path.Combine(source, "b.txt"), "new");
            Directory.CreateDirectory(Path.Combine(target, "plugins"));
            File.WriteAllText(Path.Combine(target, "plugins", "a.dll"), "old");
            Assert.True(DirectoryOperations.CopyDirectory(source, target, false));
            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "plugins", "a.dll")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "b.txt")));
            Assert.True(DirectoryOperations.CopyDirectory(source, target, true));
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "plugins", "a.dll")));
            Assert.False(DirectoryOperations.CopyDirectory(Path.Combine(source, "none"), target, true));
        }

        [Fact]
        public void ASubfolderThatCannotBeCopiedFailsTheWholeCopy()
        {
            string source = NewFolder(), target = NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "plugins"));
            File.WriteAllText(Path.Combine(source, "plugins", "a.dll"), "new");
            File.WriteAllText(Path.Combine(target, "plugins"), "a file stands where the subfolder goes");
            Assert.False(DirectoryOperations.CopyDirectory(source, target, true));
        }
    }
}
