using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using Xunit;

public class BridgeTests
{
    private static (int Code, string Out) Run(params string[] args)
    {
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALDETIA.Pelnero.Util.exe");
        var start = new ProcessStartInfo("mono", $"\"{exe}\" {string.Join(" ", args)}") { UseShellExecute = false, RedirectStandardOutput = true };
        using (var p = Process.Start(start))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output);
        }
    }

    private static void Sql(string sql)
    {
        using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
        {
            c.Open();
            new OdbcCommand(sql, c).ExecuteNonQuery();
        }
    }

    [Fact]
    public void PatientAndAppointmentsAreListedAfterTheMarker()
    {
        Sql("DELETE FROM admin.v_patient WHERE patient_guid = 't9-guid'; DELETE FROM admin.patient WHERE patid = 9951; DELETE FROM admin.v_appointment WHERE appointment_id IN (99501, 99502)");
        Sql("INSERT INTO admin.patient (patid, firstname, lastname, gender, birthdate) VALUES (9951, 'Ana', 'Tester', 1, '1980-04-02')");
        Sql("INSERT INTO admin.v_patient (patient_guid, patient_id, chart_num) VALUES ('t9-guid', 9951, 'T9')");
        Sql("INSERT INTO admin.v_appointment VALUES (99501, '2024-01-02', 9, 5, 'P1', 't9-guid'), (99502, '2023-01-02', 9, 0, 'P1', 't9-guid')");
        try
        {
            var patient = Run("--get-patient", "t9-guid");
            Assert.Contains("===START", patient.Out);
            Assert.Contains("\"gender\":\"M\",\"dob\":\"1980-04-02\"", patient.Out);
            var appts = Run("--get-patient-appts", "t9-guid", "2023-6-1");
            Assert.Equal(new[] { "===START", "2024-01-02 09:05:00" }, appts.Out.Trim().Split('\n'));
        }
        finally
        {
            Sql("DELETE FROM admin.v_patient WHERE patient_guid = 't9-guid'; DELETE FROM admin.patient WHERE patid = 9951; DELETE FROM admin.v_appointment WHERE appointment_id IN (99501, 99502)");
        }
    }

    [Fact]
    public void ChartNumberAppointmentAndCaseStatusGoThroughTopQueries()
    {
        const string clean = "DELETE FROM admin.v_patient WHERE patient_guid = 't12-guid'; DELETE FROM admin.v_appointment WHERE appointment_id = 99601; DELETE FROM admin.lc_ddxlabcase WHERE ddxlabcaseid = 996";
        Sql(clean);
        Sql("INSERT INTO admin.v_patient (patient_guid, patient_id, chart_num) VALUES ('t12-guid', 9961, 'T12'); INSERT INTO admin.v_appointment VALUES (99601, '2024-05-06', 10, 15, 'P9', 't12-guid')");
        try
        {
            Assert.Equal("===START\nt12-guid", Run("--chartnum-to-guid", "T12").Out.Trim());
            Assert.Contains("\"date\":\"2024-05-06 10:15:00\",\"provider_id\":\"P9\"", Run("--get-appointment-by-id", "99601").Out);
            Assert.Equal(0, Run("--update-case-status", "996", "4", "t12-guid", "2024-05-06", "3").Code);
            using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
            {
                c.Open();
                Assert.Equal(99601, new OdbcCommand("SELECT appointmentid FROM admin.lc_ddxlabcase WHERE ddxlabcaseid = 996 AND patientid = 9961 AND statusid = 3", c).ExecuteScalar());
            }
        }
        finally
        {
            Sql(clean);
        }
    }

    [Fact]
    public void AppointmentByGuidCarriesItsLabCase()
    {
        const string clean = "DELETE FROM admin.v_appointment WHERE appointment_id = 99701; DELETE FROM admin.lc_ddxlabcase WHERE ddxlabcaseid = 997";
        Sql(clean);
        Sql("INSERT INTO admin.v_appointment VALUES (99701, '2024-07-08', 11, 30, 'P7', 't13-guid'); INSERT INTO admin.lc_ddxlabcase (ddxlabcaseid, ddxlabid, appointmentid, patientid, statusid) VALUES (997, 5, 99701, 9971, 1)");
        try
        {
            Assert.Contains("\"date\":\"2024-07-08 11:30:00\",\"provider_id\":\"P7\",\"case_id\":997,\"lab_id\":5", Run("--get-appointment-by-guid", "t13-guid", "2024-07-08").Out);
        }
        finally
        {
            Sql(clean);
        }
    }

    [Fact]
    public void BadDateAndUnknownCommandExitWithTheirCodes()
    {
        Assert.Equal((2, ""), Run("--get-patient-appts", "t9-guid", "01/02/2024"));
        Assert.Equal(1, Run("--nothing").Code);
    }
}
