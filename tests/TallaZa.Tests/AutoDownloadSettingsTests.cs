using System.IO;
using System.Reflection;
using TallaZa.BusinessLogic;
using Xunit;

namespace TallaZa.Tests
{
    /// <summary>
    /// The automatic download settings as the updater service reads and writes them for the workstations (its container's
    /// AutoUpdateSettingsHelper, admin.options section AutoDownloadSettings), from just behind FddUtilsHelper's signature
    /// check: the helper's DatabaseAccess is the one that a signed install's check leaves it (FddBehindSignatureCheck).
    /// </summary>
    public class AutoDownloadSettingsTests
    {
        [Fact]
        public void MinorUpdatesSavedAgainAreUpdatedAndReadBack()
        {
            const string clean = "DELETE FROM admin.options WHERE optionsection = 'AutoDownloadSettings' AND optionkey = 'AutoDownloadMinorEnabled'";
            using (var fdd = new FddBehindSignatureCheck())
            {
                var helper = new IocContainer().ResolveAutoUpdateSettingsHelper();
                typeof(AutoUpdateSettingsHelper).GetField("databaseAccess", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, fdd.DatabaseAccess());
                FddBehindSignatureCheck.Sql(clean);
                try
                {
                    Assert.False(helper.IsMinorUpdatesEnabled());
                    Assert.True(helper.SetMinorUpdatesEnabled(true));
                    Assert.True(helper.IsMinorUpdatesEnabled());

                    // Saved again: the row is there, so the insert is refused and the update runs in the same transaction.
                    Assert.True(helper.SetMinorUpdatesEnabled(false));
                    Assert.False(helper.IsMinorUpdatesEnabled());
                    Assert.Equal("False", FddBehindSignatureCheck.Sql("SELECT optionvalue FROM admin.options WHERE optionsection = ? AND optionkey = ?", "AutoDownloadSettings", "AutoDownloadMinorEnabled"));
                    Assert.Contains("Record may already exist", File.ReadAllText(fdd.LogFile));
                }
                finally
                {
                    FddBehindSignatureCheck.Sql(clean);
                }
            }
        }
    }
}
