using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using TrackDBAccess.Controllers;
using Xunit;

/// <summary>
/// TrackDBAccess from its Main, on access logs made here, against the practice database stand-in (its
/// tables are the keywords; db/setup.sh must have run) and the Pendo stand-in (port 8795, App.config).
/// </summary>
public class TrackDBAccessTests : IDisposable
{
    private readonly string events = Path.GetTempFileName();
    private readonly string log = Path.GetTempFileName();
    private readonly Process service;

    public TrackDBAccessTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "PendoStandIn", "pendo_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" \"{events}\" 8795") { UseShellExecute = false });
        Thread.Sleep(1000);
        SetPartnerUser(true);
    }

    public void Dispose()
    {
        SetPartnerUser(false);
        service.Kill();
        service.WaitForExit();
        File.Delete(events);
        File.Delete(log);
    }

    private static void SetPartnerUser(bool add)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            con.ExecuteSQLNonQuery("DELETE FROM admin.partnerauth WHERE authedmachine = 'TESTWS1'");
            if (add)
                con.ExecuteSQLNonQuery("INSERT INTO admin.partnerauth (userid, authedmachine, generateduser) VALUES ('DRS', 'TESTWS1', 'gen_7f3a')");
        }
    }

    private static void Main(string file) => typeof(TrackDbAccessController).Assembly.EntryPoint.Invoke(null, new object[] { new[] { file } });

    [Fact]
    public void KeywordUsePerUserIsSentAndTheLogPurged()
    {
        File.WriteAllText(log, @"{""Items"": [
            {""User"": ""gen_7f3a"", ""Statement"": ""select * from admin.patient where patid = 1""},
            {""User"": ""GEN_7F3A"", ""Statement"": ""SELECT lastname FROM admin.patient p JOIN admin.address a ON p.addrid = a.addrid""},
            {""User"": ""gen_7f3a"", ""Statement"": ""update admin.appt set codeid1 = 2""},
            {""User"": ""reporting"", ""Statement"": ""select count(*) from admin.patient""},
            {""User"": ""reporting"", ""Statement"": ""select 1""}]}");
        Main(log);

        var sent = File.ReadAllLines(events);
        Assert.False(File.Exists(log));
        Assert.Equal(4, sent.Length);
        Assert.Contains(sent, l => l.Contains("\"event\": \"SELECT\"") && l.Contains("\"event_value\": \"DRS,EVALUATION,.PATIENT,2\""));
        Assert.Contains(sent, l => l.Contains("\"event\": \"SELECT\"") && l.Contains("\"event_value\": \"DRS,EVALUATION,.ADDRESS,1\""));
        Assert.Contains(sent, l => l.Contains("\"event\": \"UPDATE\"") && l.Contains("\"event_value\": \"DRS,EVALUATION,.APPT,1\""));
        Assert.Contains(sent, l => l.Contains("\"event_value\": \"UnregisteredREPORTING,EVALUATION,.PATIENT,1\""));
        Assert.All(sent, l => Assert.Contains("\"module\": \"DORVEFEN\"", l));
    }

    [Fact]
    public void UnreadableLogSendsNothingButIsStillPurged()
    {
        File.WriteAllText(log, "user=gen_7f3a; select * from admin.patient");
        Main(log);

        Assert.False(File.Exists(log));
        Assert.Empty(File.ReadAllLines(events));
    }
}
