using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SidexisLinkServer.API;
using SidexisLinkServer.Configuration;
using SidexisTests;
using Xunit;

// The server's commands, tried just behind its configuration check (a COM options manager that Mono
// can't activate) and its licence check (RsaProvider), which both stay in force.
public class HandlerTests : IDisposable
{
    private readonly StandIn _sidexis = new StandIn(42941);
    private readonly SidexisLinkServer.SidexisLinkServer _server = new SidexisLinkServer.SidexisLinkServer();
    private readonly string _temp = Path.Combine(Path.GetTempPath(), "SidexisLinkTests");
    private readonly string _logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sirona");
    private readonly bool _hadLogs;

    public HandlerTests()
    {
        _hadLogs = Directory.Exists(_logs);
        var configuration = new ConfigurationManager(new SidexisLink.Logger("SidexisLinkTests", 100000));
        typeof(ConfigurationManager).GetProperty("SidexisServerUrl").SetValue(configuration, _sidexis.ApiUrl);
        typeof(SidexisLinkServer.SidexisLinkServer).GetField("_configuration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_server, configuration);
        SidexisLinkServer.Files.Filemanager.Init("SidexisLinkTests");
    }

    public void Dispose()
    {
        _sidexis.Dispose();
        Directory.Delete(_temp, true);
        if (!_hadLogs && Directory.Exists(_logs)) Directory.Delete(_logs, true);
    }

    private JObject Run(string command, string json)
    {
        dynamic request = JsonConvert.DeserializeObject("{\"CmdClass\":\"" + command + "\",\"AuthToken\":\"a|b|c\"," + json + "}");
        var handler = typeof(SidexisLinkServer.SidexisLinkServer).GetMethod("On" + command, BindingFlags.NonPublic | BindingFlags.Instance);
        return JObject.Parse((string)handler.Invoke(_server, handler.GetParameters().Length == 0 ? null : new object[] { request }));
    }

    [Fact]
    public void GetVersionAndPatientList()
    {
        Assert.Equal("1.0", (string)Run("GetVersion", "\"x\":0")["Version"]);
        var patients = Run("GetPatientList", "\"LastName\":\"berg\",\"SearchMode\":\"like\",\"PageSize\":0,\"PageIndex\":0");
        Assert.Equal(2, (int)patients["OverallCount"]);
        Assert.Equal("Female", (string)patients["Patients"][0]["Sex"]);
        Assert.Single(Run("GetPatientList", "\"LastName\":\"berg\",\"PageSize\":0,\"PageIndex\":0")["Patients"]);
        Assert.Equal(400, (int)Run("GetPatientList", "\"SearchMode\":\"fuzzy\",\"PageSize\":0,\"PageIndex\":0")["Status"]["Code"]);
    }

    [Fact]
    public void GetMediaInfoListByCardIdNewestFirstWithPreviews()
    {
        var media = Run("GetMediaInfoList", "\"PatientCardId\":\"C100\",\"PageSize\":1,\"PageIndex\":1");
        Assert.Equal(200, (int)media["Status"]["Code"]);
        Assert.Equal(2, (int)media["OverallCount"]);
        Assert.Equal(StandIn.Media1 + "_77", (string)media["MediaInfos"][0]["Id"]);
        Assert.Equal("XRay2D.Extraoral.Panorama", (string)media["MediaInfos"][0]["Descriptor"]["LogicalName"]);
        Assert.True(File.Exists((string)media["MediaInfos"][0]["PreviewUri"]));
        Assert.Equal(204, (int)Run("GetMediaInfoList", "\"PatientCardId\":\"C999\",\"PageSize\":1,\"PageIndex\":0")["Status"]["Code"]);
        Assert.Equal(400, (int)Run("GetMediaInfoList", "\"PageSize\":1,\"PageIndex\":0")["Status"]["Code"]);
    }

    [Fact]
    public void Get2DImageSavesTheImage()
    {
        var image = Run("Get2DImage", $"\"PatientId\":\"{StandIn.Patient}\",\"MediaId\":\"{StandIn.Media1}_77\"");
        Assert.True(File.Exists((string)image["Uri"]));
        Assert.Equal(404, (int)Run("Get2DImage", $"\"PatientId\":\"{StandIn.Patient}\",\"MediaId\":\"missing\"")["Status"]["Code"]);
        Assert.Equal(400, (int)Run("Get2DImage", "\"PatientId\":\"..\",\"MediaId\":\"m\"")["Status"]["Code"]);
        Assert.Equal(501, (int)Run("OpenMedia", "\"PatientId\":\"p\",\"MediaId\":\"m\"")["Status"]["Code"]);
    }

    [Fact]
    public void SchemaRejectsMissingTokenAndUnknownCommand()
    {
        var validator = new SchemaValidator();
        validator.Init();
        Assert.True(validator.IsValidCommand(JObject.Parse("{\"CmdClass\":\"Get2DImage\",\"AuthToken\":\"t\",\"PatientId\":\"p\",\"MediaId\":\"m\"}"), out _));
        Assert.False(validator.IsValidCommand(JObject.Parse("{\"CmdClass\":\"Get2DImage\",\"AuthToken\":\"t\",\"PatientId\":\"p\"}"), out string missing));
        Assert.Contains("MediaId", missing);
        Assert.False(validator.IsValidCommand(JObject.Parse("{\"CmdClass\":\"Nope\",\"AuthToken\":\"t\"}"), out _));
        // The Sidexis connector's media list command, as 008 sends it.
        Assert.True(validator.IsValidCommand(JObject.Parse("{\"CmdClass\":\"GetMediaInfoList\",\"AuthToken\":\"t\",\"PatientCardId\":\"C1\",\"PageSize\":0,\"PageIndex\":0,\"IncludePreviews\":false,\"PreviewMode\":\"IncludeAll\"}"), out _));
    }

    [Fact]
    public void TokenNeedsThreePartsAndIdleTimerEnds()
    {
        var check = typeof(SidexisLinkServer.SidexisLinkServer).GetMethod("IsValidAuthToken", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.False((bool)check.Invoke(_server, new object[] { "name|code" }));
        var ended = new ManualResetEventSlim();
        var timer = new SidexisLinkServer.TerminationTimer { MaximumInactivityTimeSpan = TimeSpan.FromMilliseconds(500) };
        timer.OnTerminate += ended.Set;
        timer.Start();
        Assert.True(ended.Wait(5000));
    }
}
