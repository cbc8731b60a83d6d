using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.Shared.Nondb.Tests
{
    public class NondbTests
    {
        [Fact]
        public void WrittenSettingIsReadBackAsNumberAndString()
        {
            try
            {
                RegFuncs.WriteAppSettings("NondbTests", "Count", 7);
                RegFuncs.WriteAppSettings("NondbTests", "Text", "12");
                Assert.Equal(7u, RegFuncs.GetAppSettingsInt("NondbTests", "Count", 0));
                Assert.Equal("7", RegFuncs.GetAppSettingsString("NondbTests", "Count", "none"));
                Assert.Equal(12u, RegFuncs.GetAppSettingsInt("NondbTests", "Text", 0));
                Assert.Equal(5u, RegFuncs.GetAppSettingsInt("NondbTests", "Missing", 5));
                Assert.Equal("none", RegFuncs.GetAppSettingsString("NondbTests", "Missing", "none"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\NondbTests", false);
            }
        }

        [Fact]
        public void LaunchStartsTheExeFromTheSuiteFolderWithItsArguments()
        {
            string folder = RegFuncs.GetPelneroExePath();
            string probe = folder + "NondbProbe.exe", log = Path.Combine(Path.GetTempPath(), "NondbProbe.log");
            File.Delete(log);
            File.WriteAllText(probe, "#!/bin/sh\necho \"$(pwd) $*\" > " + log + "\n");
            Process.Start("chmod", "+x \"" + probe + "\"").WaitForExit();
            try
            {
                Assert.True(RallatoLauncherFuncs.LaunchPelneroApp("NondbProbe.exe", "/RALLATOPunchInDialog"));
                for (int i = 0; i < 50 && !File.Exists(log); i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(Path.GetFullPath(folder).TrimEnd('/') + " /RALLATOPunchInDialog", File.ReadAllText(log).Trim());
                Assert.False(RallatoLauncherFuncs.LaunchPelneroApp("NoSuchModule.exe", ""));
            }
            finally
            {
                File.Delete(probe);
            }
        }
    }
}
