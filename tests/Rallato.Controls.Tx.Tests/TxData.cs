using System;
using System.Linq;
using Rallato.Persist.Common;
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
        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname) VALUES (?, ?, 'Txcase', 'Tess')", id, id);
        Sql("INSERT INTO admin.v_patient (patient_id, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, 0)", id, primaryInsurance ? id : 0);
        Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, 'D2740', 'Crown - porcelain')", id);
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault, status, priority) VALUES (?, ?, 'Crown case', true, 1, 0), (?, ?, 'Implant case', false, 1, 0)", CrownCaseId, id, ImplantCaseId, id);
        Sql("INSERT INTO admin.fullproclog (procid, patid, proccodeid, procdate, createdate, txcaseid, txcaseindex, chartstatus, amt, toothrangestart, authstatus, authstatus2) VALUES "
            + "(?, ?, ?, '2026-01-05', '2026-01-02', ?, 1, ?, 900, 3, 0, 0), "
            + "(?, ?, ?, '2026-01-06', '2026-01-02', ?, 2, ?, 950, 14, 0, 0), "
            + "(?, ?, ?, '2026-01-07', '2026-01-03', ?, 1, ?, 2500, 19, 0, 0)",
            id, id, id, CrownCaseId, (int)'i', id + 1, id, id, CrownCaseId, (int)'i', id + 2, id, id, ImplantCaseId, (int)'i');
        Rallato.POAssist.RallatoSysCache.Refresh();
    }

    public static void Sql(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection()) con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
    }

    public static object Scalar(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
            return con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
    }

    public void Dispose()
    {
        Sql("DELETE FROM admin.txcasestatus WHERE caseid IN (SELECT txcaseid FROM admin.txcase WHERE patid = ?)", PatientId);
        Sql("DELETE FROM admin.txcasecase WHERE txcaseid1 IN (SELECT txcaseid FROM admin.txcase WHERE patid = ?)", PatientId);
        Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatientId);
        Sql("DELETE FROM admin.txcase WHERE patid = ?", PatientId);
        Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", CodeId);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatientId);
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatientId);
    }
}
