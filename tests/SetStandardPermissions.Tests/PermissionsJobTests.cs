using SetStandardPermissions;
using SetStandardPermissions.Classes.BusinessLogic;
using SetStandardPermissions.Classes.Enums;
using System;
using System.IO;
using Xunit;

public class PermissionsJobTests
{
    private static (PermissionsJobExecutor, Logger) Job()
    {
        var checker = new SystemConfigurationChecker();
        var logger = new Logger(checker);
        return (new PermissionsJobExecutor(checker, new PermissionsProvider(logger, false), logger), logger);
    }

    [Fact]
    public void ProtectedFolderIsRefusedWithoutTouchingIt()
    {
        var (job, logger) = Job();
        Assert.False(job.ProcessPermissions(new CommandLineArgs { ProgramFilesFolder = "/tmp/Pelnero/Server Files" }));
        Assert.Equal(ReturnCodes.Success, logger.ReturnCode);
    }

    [Fact]
    public void FailingCommonFolderStepReportsItsOwnCode()
    {
        // Windows ACLs are not there on this platform, so the common folder step fails and names its code.
        var (job, logger) = Job();
        Assert.False(job.ProcessPermissions(new CommandLineArgs { CommonFolder = Path.GetTempPath(), Gac = true }));
        Assert.Equal(ReturnCodes.CommonPathError, logger.ReturnCode);
    }

    [Fact]
    public void AutomaticModeNeedsAnInstalledProduct()
    {
        var (job, _) = Job();
        Assert.Throws<Exception>(() => job.ProcessPermissions(null));
    }
}
