using System.IO;
using Automator.ImagingConnector;
using Automator.Utility;
using Xunit;

public class ConnectorSettingsTests
{
    private static string IniPath => Path.Combine(IniSettingsUtility.UserAppDataPath, "Imaging Connector.ini");

    [Fact]
    public void SettingsRoundTripThroughIniAndBadValueFallsBackToDefault()
    {
        var saved = File.Exists(IniPath) ? File.ReadAllText(IniPath) : null;
        try
        {
            ConnectorSettings.EnableLogging = true;
            ConnectorSettings.StoragePath = @"C:\GalneZo\Images";
            Assert.True(ConnectorSettings.EnableLogging);
            Assert.Equal(@"C:\GalneZo\Images", ConnectorSettings.StoragePath);

            File.WriteAllText(IniPath, "[General]\nEnableLogging=maybe\n");
            Assert.False(ConnectorSettings.EnableLogging);
        }
        finally
        {
            if (saved == null) File.Delete(IniPath); else File.WriteAllText(IniPath, saved);
        }
    }
}
