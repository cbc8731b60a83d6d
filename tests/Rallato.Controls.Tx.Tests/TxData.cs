using System;
using System.Linq;
using Rallato.Persist.Core;

/// <summary>
/// A patient of its own in the practice database stand-in (db/setup.sh must have run): two
/// treatment cases, "Crown case" (the default case, two planned procedures) and "Implant case"
/// (one planned procedure), with procedure codes of its own; Dispose deletes all of it.
/// </summary>
public sealed class TxData : IDisposable
{
    public readonly int PatientId, CrownCaseId, ImplantCaseId, CodeId;

    public TxData(bool primaryInsurance = false)
    {
        int id = 7300000 + new Random(Guid.NewGuid().GetHashCode()).Next(600000);
        PatientId = id; CrownCaseId = id; ImplantCaseId = id + 1; CodeId = id;
        Sql($"INSERT INTO admin.patient (patid, guarid, lastname, firstname) VALUES ({id}, {id}, 'Txcase', 'Tess')");
        Sql($"INSERT INTO admin.v_patient (patient_id, primdentalinsuredid, secdentalinsuredid) VALUES ({id}, {(primaryInsurance ? id : 0)}, 0)");
        Sql($"INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES ({id}, 'D2740', 'Crown - porcelain')");
        Sql($"INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault, status, priority) VALUES ({CrownCaseId}, {id}, 'Crown case', true, 1, 0), ({ImplantCaseId}, {id}, 'Implant case', false, 1, 0)");
        Sql($"INSERT INTO admin.fullproclog (procid, patid, proccodeid, procdate, createdate, txcaseid, txcaseindex, chartstatus, amt, toothrangestart, authstatus, authstatus2) VALUES "
            + $"({id}, {id}, {id}, '2026-01-05', '2026-01-02', {CrownCaseId}, 1, {(int)'i'}, 900, 3, 0, 0), "
            + $"({id + 1}, {id}, {id}, '2026-01-06', '2026-01-02', {CrownCaseId}, 2, {(int)'i'}, 950, 14, 0, 0), "
            + $"({id + 2}, {id}, {id}, '2026-01-07', '2026-01-03', {ImplantCaseId}, 1, {(int)'i'}, 2500, 19, 0, 0)");
        Rallato.POAssist.RallatoSysCache.Refresh();
    }

    public static void Sql(string sql)
    {
        using (Connection con = Manager.GetNewConnection()) con.ExecuteSQLNonQuery(sql, null);
    }

    public static object Scalar(string sql)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            con.Open();
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }
    }

    public void Dispose()
    {
        Sql($"DELETE FROM admin.txcasestatus WHERE caseid IN (SELECT txcaseid FROM admin.txcase WHERE patid = {PatientId})");
        Sql($"DELETE FROM admin.txcasecase WHERE txcaseid1 IN (SELECT txcaseid FROM admin.txcase WHERE patid = {PatientId})");
        Sql($"DELETE FROM admin.fullproclog WHERE patid = {PatientId}");
        Sql($"DELETE FROM admin.txcase WHERE patid = {PatientId}");
        Sql($"DELETE FROM admin.proccode WHERE proccodeid = {CodeId}");
        Sql($"DELETE FROM admin.v_patient WHERE patient_id = {PatientId}");
        Sql($"DELETE FROM admin.patient WHERE patid = {PatientId}");
    }
}
