using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

/// <summary>
/// One patient, her carrier, her provider and one unsent electronic claim with two procedures in the practice
/// database stand-in, the data-services stand-in (port 8852, the tests' DataServicesHost) and the e-claims
/// stand-in on 132's eclaims_host port (8798), whose request lines are kept.
/// </summary>
public class ClaimsFixture : IDisposable
{
    public readonly int ClaimId = new Random().Next(700000, 799999);
    public string ClaimGuid => "CLAIMS-TEST-" + ClaimId;
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
    private readonly Process dataServices, eclaims;

    public ClaimsFixture()
    {
        string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs");
        dataServices = Start(Path.Combine(stubs, "DataServicesStandIn", "dataservices_service.py") + "\" 8852", null);
        eclaims = Start(Path.Combine(stubs, "EClaimsStandIn", "eclaims_service.py") + "\" 8798", "http://127.0.0.1:8852");
        int c = ClaimId;
        Sql("INSERT INTO admin.esuserinfo (userid, usertype, username, password) VALUES (?, 3, 'office', 'pw')", c);
        Sql("INSERT INTO admin.address (addrid, street1, city, state, zipcode, country) VALUES (?, '12 Elm St', 'Salem', 'OR', '97301', 'US')", c);
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, birthdate, addrid, gender, guarid, priminsuredid, provid1, priminsrel) VALUES (?, 'Ortega', 'Maria', '1980-04-02', ?, 2, ?, ?, 'T266', 1)", c, c, c, c);
        Sql("INSERT INTO admin.inscarrier (insid, insconame, groupnum, payerid, street1, city, state, zipcode, feesched, sourceofpayment) VALUES (?, 'Delta Dental', 'G-1', 'DD1', '1 Main', 'Portland', 'OR', '97204', 1, 'CI')", c);
        Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, idnum) VALUES (?, ?, ?, 'MO998877')", c, c, c);
        Sql("INSERT INTO admin.provider_view (uniquerscid, provid, provtype, firstname, lastname, nationalinsplanid, adaregistrationid, street1, city, state, zipcode, phone, specialty, feesched) VALUES (?, 'T266', 1, 'Alan', 'Reyes', '1234567893', '93-1234567', '40 Court St', 'Salem', 'OR', '97301', '5035550142', 66, 1)", c);
        Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (25, 66, '1223G0001X')");
        Sql("INSERT INTO admin.claiminfo (claiminfid, placeoftreat) VALUES (?, 11)", c);
        Sql("INSERT INTO admin.reports (rptid, rptname, rpttype, rptstatus, stationid) VALUES (?, 'ECSFORM', ?, 5, 1)", c, (int)Rallato.Common.Reports.ReportType.ReportClaim);
        Sql("INSERT INTO admin.claim (claimid, claimtype, instype, status, sentclaimstatus, patid, guarid, provid, renderprovid, payrscid, insid, inspartyid, relationtosubscriber, claiminfid, dateofclaim, totalbilled, claimguid, sigonfile, idnum, rptrecordid, attachrptrecid) " +
            "VALUES (?, 2, 0, 1, 15, ?, ?, 'T266', 'T266', 'T266', ?, ?, 0, ?, '2026-12-01', 240, ?, 1, 'MO998877', ?, ?)", c, c, c, c, c, c, ClaimGuid, c, c);
        Sql("INSERT INTO admin.claimproceduresx_view (procid, proccodeid, adacode, amt, provid, patid, procdate, theclaimsclaimid, proclogorder) VALUES (?, 1, 'D0120', 95, 'T266', ?, '2026-12-01', ?, 1), (?, 2, 'D2150', 145, 'T266', ?, '2026-12-01', ?, 2)", c, c, c, c + 1, c, c);
        // Under load python may take over a second to listen: wait until both stand-ins accept (at most 15 s each).
        foreach (int port in new[] { 8852, 8798 })
            SpinWait.SpinUntil(() =>
            {
                try { using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) return true; }
                catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); return false; }
            }, 15000);
    }

    private Process Start(string scriptAndPort, string dataServicesUrl)
    {
        var info = new ProcessStartInfo("python3", "\"" + scriptAndPort) { UseShellExecute = false, RedirectStandardError = true };
        if (dataServicesUrl != null)
            info.EnvironmentVariables["DATASERVICES_URL"] = dataServicesUrl;
        var process = Process.Start(info);
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) Requests.Enqueue(e.Data); };
        process.BeginErrorReadLine();
        return process;
    }

    public void Sql(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            var parameters = new SPParamTuple[values.Length];
            for (int i = 0; i < values.Length; i++)
                parameters[i] = new SPParamTuple("@p" + i, values[i]);
            con.ExecuteSQLNonQuery(sql, parameters);
        }
    }

    public object Scalar(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            var parameters = new SPParamTuple[values.Length];
            for (int i = 0; i < values.Length; i++)
                parameters[i] = new SPParamTuple("@p" + i, values[i]);
            return con.ExecuteSQLScalarQuery(sql, parameters);
        }
    }

    public void Dispose()
    {
        int c = ClaimId;
        Sql("DELETE FROM admin.largenote WHERE noteid IN (SELECT noteid FROM admin.claimstatusnotelink WHERE claimid = ?)", c);
        Sql("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", c);
        foreach (var (table, key) in new[] { ("claimstatusnotelink", "claimid"), ("claim", "claimid"), ("reports", "rptid"), ("claiminfo", "claiminfid"),
            ("provider_view", "uniquerscid"), ("insured", "insuredid"), ("inscarrier", "insid"), ("patient", "patid"), ("address", "addrid"), ("esuserinfo", "userid") })
            Sql($"DELETE FROM admin.{table} WHERE {key} = ?", c);
        Sql("DELETE FROM admin.fulldef WHERE deftype = 25 AND defid = 66");
        dataServices.Kill();
        eclaims.Kill();
        dataServices.WaitForExit();
        eclaims.WaitForExit();
    }
}
