using ClearDatabaseCorruptionWarning.BusinessLogic;
using Xunit;

public class DatabaseAccessHelperTests
{
    // The FDD libraries are not present and signed here, so both jobs stop at the signature check.
    [Fact]
    public void ReadingTheFlagWithoutADatabaseReportsItClear()
    {
        Assert.False(new DatabaseAccessHelper().ReadRestoreSnapshotFailedFlag(out string flag));
        Assert.Equal(string.Empty, flag);
    }

    [Fact]
    public void ClearingTheFlagWithoutADatabaseFails()
    {
        Rallato.InstallHelper.Classes.StaticFuncs.IsSilentMode = true;
        Assert.False(new DatabaseAccessHelper().ClearDatabaseCorruptionWarning());
    }
}
