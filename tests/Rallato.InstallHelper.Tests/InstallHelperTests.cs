using System.IO;
using System.Linq;
using Microsoft.Win32;
using Rallato.InstallHelper.Classes;
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;
using Xunit;

public class InstallHelperTests
{
    static SystemProperties Machine(string installType, int cores, long mhz, string osVersion, uint osType, long freeBytes) => new SystemProperties
    {
        ComputerName = "ws1", GeneratedAsInstallType = installType, Is64BitOperatingSystem = true,
        ProcessorInfo = new ProcessorInfo { NumberOfLogicalProcessors = cores, ClockSpeed = mhz },
        OperationSystemInfo = new OperatingSystemInfo { Name = "Windows", Version = osVersion, OSType = osType, VisibleMemorySize = 8UL * 1024 * 1024 },
        NetworkInfo = new NetworkInfo { Name = "eth0", Speed = 1000000000 },
        ProgramDriveInfo = new RallatoDriveInfo { Drive = "C:\\", SpaceAvailable = freeBytes },
        SystemDriveInfo = new RallatoDriveInfo { Drive = "C:\\", SpaceAvailable = freeBytes },
        DataDriveInfo = new RallatoDriveInfo { Drive = "D:\\", SpaceAvailable = freeBytes },
    };

    [Fact]
    public void WorkstationCheckAppliesClockToleranceAndMandatoryOs()
    {
        var provider = SystemRequiremetsProvider.CreateBlankWorkstationSysReqProvider();
        provider.SystemProperties = Machine("WkstnMode", 2, 2200, "6.1.7601", 1, 3L << 30);
        var items = provider.GetSystemRequirementsList().ToDictionary(i => i.DisplayName);

        Assert.True(items["Processor"].MeetsRequirement);          // 2200 MHz >= 2400 * 0.9
        Assert.False(items["Operating System"].MeetsRequirement);
        Assert.True(items["Operating System"].IsMandatory);
        Assert.True(items["Program Drive Free Space (C:\\)"].MeetsRequirement);
    }

    [Fact]
    public void ServerCheckFailsOnClientOsAndSmallDrives()
    {
        var provider = SystemRequiremetsProvider.CreateBlankServerSysReqProvider();
        provider.SystemProperties = Machine("ServerMode", 4, 2400, "10.0.17763", 1, 3L << 30);
        var items = provider.GetSystemRequirementsList().ToDictionary(i => i.DisplayName);

        Assert.False(items["Operating System Type"].MeetsRequirement);
        Assert.False(items["System Drive Free Space (C:\\)"].MeetsRequirement);
        Assert.Contains("less than 5 GB", items["System Drive Free Space (C:\\)"].MandatoryFailReason);
    }

    [Fact]
    public void RequirementsDialogAnswersBackWhenAMandatoryItemFails()
    {
        StaticFuncs.IsSilentMode = true;
        new PelneroSystemRequirements("2;/;/;Requirements;Pelnero").ReadSystemMetrics();

        // Under Mono WMI reads nothing, so the mandatory OS row fails and the dialog answers "back".
        Assert.Equal("back", StaticFuncs.GetHklmInstallString("InstallHelperStringResult"));
    }

    [Fact]
    public void WmiServiceLookupOfUnknownServiceReportsNotExisting()
    {
        Assert.False(new WmiInfoProvider().GetServiceInfo("NoSuchService'x").IsExist);
    }

    [Fact]
    public void RecoveryOptionFailureIsRecordedForTheInstaller()
    {
        Assert.False(LocalServiceHelper.ChangeRecoveryOption("NoSuchService"));
        var result = Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General", "TriPosServiceResult", "") as string;
        Assert.StartsWith("Last exception message:", result);
    }

    [Fact]
    public void DatabaseSettingsStopAtUnsignedFddLibraries()
    {
        string log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var db = new DatabaseAccess(new NativeApiHelper(), new Logger(log));

        Assert.False(db.ReadRestoreSnapshotFailedFlag(out string flag));
        Assert.Equal(string.Empty, flag);
        Assert.False(db.WriteAutoUpdateSettingsEnabled("1"));
        Assert.Contains("Unable to find valid FddUtil.dll path", File.ReadAllText(log));
    }
}
