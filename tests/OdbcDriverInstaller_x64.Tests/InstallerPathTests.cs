using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using OdbcDriverInstaller;
using Xunit;

// The install and uninstall calls go to odbccp32.dll (Windows ODBC installer API), which Mono
// lacks; the install job is tested up to that call: where the driver is installed from.
public class InstallerPathTests
{
    static string DriverPath() =>
        (string)typeof(OdbcInstaller).GetField("driverPath", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(new OdbcInstaller(true));

    [Fact]
    public void DriverPathIsTheRegisteredExePathsSixtyFourBitFolder()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",
            Path.Combine(Path.GetTempPath(), "odbcreg" + Guid.NewGuid().ToString("N")));
        using (var k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                   .CreateSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General"))
        {
            k.SetValue("EXEPATH", @"C:\Pelnero\");
            Assert.Equal(@"C:\Pelnero\64-bit\", DriverPath());
            // A missing value leaves only the folder name.
            k.DeleteValue("EXEPATH");
            Assert.Equal(@"64-bit\", DriverPath());
        }
    }
}
