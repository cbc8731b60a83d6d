using System;
using System.IO;
using System.Text;
using iCATClient;
using Microsoft.Win32;
using Xunit;

// The native core's profile read answers from the suite's settings, where Rallato.Shared.Nondb's RegFuncs keeps them.
public class WorkstationModeTests
{
    [Fact]
    public void WorkstationModeAndPatientFolderComeFromTheSuitesSettings()
    {
        string dir = Path.Combine(Path.GetTempPath(), "icatws" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + @"RallatoInfo\RallatoPatInfo.xml", "<Patient>\r\n<PatID>4321</PatID>\r\n</Patient>\r\n");
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General"))
        {
            key.SetValue("icatmode", "workstation");
            key.SetValue("PATH", dir);
            key.Flush();
            try
            {
                Assert.True(iCATLite.IsThisAWorkstation());
                var id = new StringBuilder(50);
                iCATLite.LoadICATDataPatID(ref id);
                Assert.Equal("4321", id.ToString());
            }
            finally
            {
                key.DeleteValue("icatmode");
                key.DeleteValue("PATH");
                key.Flush();
                Directory.Delete(dir, true);
            }
        }
        Assert.False(iCATLite.IsThisAWorkstation());
    }
}
