using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class SyncTests
{
    private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

    private static (int Code, string Out, string Err) Run(string file, string args, string timeZone = null)
    {
        var start = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        if (timeZone != null) start.EnvironmentVariables["TZ"] = timeZone;
        using (var p = Process.Start(start))
        {
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output, err.Result);
        }
    }

    private static (int Code, string Out, string Err) Sync(string args, string timeZone = null) =>
        Run("mono", $"\"{Path.Combine(Bin, "VALDETIA.OD.Sync.exe")}\" {args}", timeZone);

    private static string Sql(string sql) => Run("mariadb", $"-N opendental -e \"{sql}\"").Out.Trim();

    private static string Json(string json) => "'" + json + "'";

    [Fact]
    public void AppointmentsSinceLastSyncDay()
    {
        Sql("DELETE FROM appointment WHERE PatNum = 9011; INSERT INTO appointment (PatNum, AptDateTime) VALUES (9011, '2024-06-03 09:30'), (9011, '2024-06-02 16:00')");
        var result = Sync("--patient-appointments 9011 --last-sync 2024-06-03T23:00:00");
        Assert.Equal((0, "\"2024-06-03 09:30\""), (result.Code, result.Out.Trim()));
        Assert.Contains("invalid --last-sync value", Sync("--last-sync yesterday").Err);
    }

    [Fact]
    public void LabCaseIsImportedOnceThenUpdated()
    {
        Sql("DELETE FROM labcase WHERE PatNum = 9011; DELETE FROM valdetia_labcase WHERE LabId = 9040; DELETE FROM valdetia_laboratory WHERE LabId = 9040;" +
            "INSERT IGNORE INTO patient (PatNum) VALUES (9011); INSERT IGNORE INTO laboratory (LaboratoryNum) VALUES (9005);" +
            "INSERT IGNORE INTO valdetia_domain (Domain) VALUES ('127.0.0.1');" +
            "INSERT INTO valdetia_laboratory SELECT 9005, DomainNum, 9040 FROM valdetia_domain WHERE Domain = '127.0.0.1'");
        string data = Path.GetTempFileName();
        File.WriteAllText(data, "{\"providers\": {\"1\": {\"external_id\": \"NONE\"}}}");
        using (var service = Process.Start("python3", $"\"{Path.Combine(Bin, "..", "stubs", "VALDETIAService", "valdetia_service.py")}\" \"{data}\" 8791"))
        {
            try
            {
                System.Threading.Thread.Sleep(1000);
                string Case(string teeth) => Json("{\"id\":1,\"lab_id\":9040,\"patient\":{\"pm_id\":\"9011\"},\"provider_id\":1,\"procedures\":[{\"name\":\"Crown\",\"attributes\":[{\"type\":\"TEETH\",\"name\":\"Teeth\",\"value\":\"" + teeth + "\"}]},{\"name\":\"Bridge\"}]}");
                Assert.Equal(0, Sync("--import-case " + Case("18,21")).Code);
                Assert.Equal("Crown (1, 9), Bridge", Sql("SELECT Instructions FROM labcase WHERE PatNum = 9011"));
                Assert.Equal(0, Sync("--import-case " + Case("48")).Code);
                Assert.Equal("1 Crown (32), Bridge", Sql("SELECT COUNT(*), MAX(Instructions) FROM labcase WHERE PatNum = 9011").Replace('\t', ' '));
                Assert.Contains("Unknown lab 9041", Sync("--import-case " + Json("{\"id\":1,\"lab_id\":9041}")).Err);
                // A date-only appointment date is that day, also where the practice is ahead of UTC.
                Sql("DELETE FROM appointment WHERE PatNum = 9011; INSERT INTO appointment (PatNum, AptDateTime) VALUES (9011, '2024-06-03 09:30')");
                Assert.Equal(0, Sync("--import-case " + Json("{\"id\":1,\"lab_id\":9040,\"patient\":{\"pm_id\":\"9011\"},\"patient_appointment_date\":\"2024-06-03\",\"provider_id\":1}"), "Europe/Berlin").Code);
                Assert.Equal("1", Sql("SELECT COUNT(*) FROM labcase l JOIN appointment a ON a.AptNum = l.AptNum WHERE l.PatNum = 9011"));
            }
            finally
            {
                service.Kill();
                File.Delete(data);
            }
        }
    }

    [Fact]
    public void UnknownFlagIsReportedAsJson()
    {
        var result = Sync("--nothing");
        Assert.Equal((1, "{\"error\":\"unknown flag --nothing\"}"), (result.Code, result.Err.Trim()));
    }
}
