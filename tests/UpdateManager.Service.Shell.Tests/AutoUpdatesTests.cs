using System;
using Xunit;

namespace UpdateManager.Service.Shell.Tests
{
    /// <summary>
    /// The Update Manager service (226) starts the scheduled automatic and the must-install updates only when
    /// the install status that the last Update Manager run left in the registry allows it.
    /// </summary>
    public class AutoUpdatesTests
    {
        private static string DaysAgo(int days) => DateTime.Now.AddDays(-days).ToString("MM/dd/yyyy");

        [Fact]
        public void UpdateManagerRunsWhenNoEarlierRunFailedLately()
        {
            Assert.Equal("", AutoUpdates.CheckForCurrentInstallStatus("", DaysAgo(0), 15));
            Assert.Equal("", AutoUpdates.CheckForCurrentInstallStatus("Success", DaysAgo(0), 15));
            // a failure older than the days to wait is retried
            Assert.Equal("", AutoUpdates.CheckForCurrentInstallStatus("Failed", DaysAgo(16), 15));
        }

        [Theory]
        [InlineData("InProgress", 0, "Another instance of Update Manager is running")]
        [InlineData("failed", 3, "There was a recent error 3 days ago")]
        [InlineData("Failed", -2, "is greater than CurrentDt")]
        public void UpdateManagerIsNotStartedWhileBusyOrAfterARecentFailure(string status, int daysAgo, string reason)
        {
            Assert.Contains(reason, AutoUpdates.CheckForCurrentInstallStatus(status, DaysAgo(daysAgo), 15));
        }

        [Fact]
        public void AFailureDateIsReadAsWrittenUnderADayFirstLocale()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            try
            {
                Assert.Contains("3 days ago", AutoUpdates.CheckForCurrentInstallStatus("Failed",
                    DateTime.Now.AddDays(-3).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), 15));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
