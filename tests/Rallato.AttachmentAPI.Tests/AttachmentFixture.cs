using System;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

/// <summary>
/// One patient (with her GUID), her carrier (payer id AT&lt;claim id&gt;) and one dental claim with two procedures
/// (D0120, D2150) in the practice database stand-in; the payer requires an X-RAY for D2150.
/// </summary>
public class AttachmentFixture : IDisposable
{
    public readonly int ClaimId = new Random().Next(600000, 699999);
    public string PayorId => "AT" + ClaimId;
    public string PatientGuid => "PAT-AT-" + ClaimId;

    public AttachmentFixture()
    {
        int c = ClaimId;
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, birthdate, gender, guarid, provid1) VALUES (?, 'Ortega', 'Maria', '1980-04-02', 2, ?, 'T013')", c, c);
        Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name) VALUES (?, ?, 'Maria', 'Ortega')", c, PatientGuid);
        Sql("INSERT INTO admin.inscarrier (insid, insconame, payerid) VALUES (?, 'Delta Dental', ?)", c, PayorId);
        Sql("INSERT INTO admin.claim (claimid, claimtype, instype, status, patid, guarid, provid, insid, claiminfid, dateofclaim, totalbilled, claimguid) VALUES (?, 2, 0, 1, ?, ?, 'T013', ?, 0, '2026-12-01', 240, ?)", c, c, c, c, "AT-" + c);
        Sql("INSERT INTO admin.claimproceduresx_view (procid, proccodeid, adacode, amt, provid, patid, procdate, theclaimsclaimid, proclogorder) VALUES (?, 1, 'D0120', 95, 'T013', ?, '2026-12-01', ?, 1), (?, 2, 'D2150', 145, 'T013', ?, '2026-12-01', ?, 2)", c, c, c, c + 1, c, c);
        Sql("INSERT INTO admin.reqclaimattach (adacode, description, iscustom, ismedical, payorid) VALUES ('D2150', 'X-RAY', true, false, ?)", PayorId);
    }

    public void Sql(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            con.ExecuteSQLNonQuery(sql, Parameters(values));
        }
    }

    public object Scalar(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            return con.ExecuteSQLScalarQuery(sql, Parameters(values));
        }
    }

    private static SPParamTuple[] Parameters(object[] values)
    {
        var parameters = new SPParamTuple[values.Length];
        for (int i = 0; i < values.Length; i++)
            parameters[i] = new SPParamTuple("@p" + i, values[i]);
        return parameters;
    }

    public void Dispose()
    {
        int c = ClaimId;
        Sql("DELETE FROM admin.claiminfo WHERE claiminfid IN (SELECT claiminfid FROM admin.claim WHERE claimid IN (?, ?))", c, c + 1);
        Sql("DELETE FROM admin.eattach WHERE targetid IN (?, ?)", c, c + 1);
        Sql("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", c);
        Sql("DELETE FROM admin.reqclaimattach WHERE payorid = ?", PayorId);
        Sql("DELETE FROM admin.inspayor WHERE payorid IN (?, ?)", PayorId, PayorId + "S");
        Sql("DELETE FROM admin.claim WHERE claimid IN (?, ?)", c, c + 1);
        Sql("DELETE FROM admin.inscarrier WHERE insid = ?", c);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", c);
        Sql("DELETE FROM admin.patient WHERE patid = ?", c);
    }
}
