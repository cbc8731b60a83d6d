using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace QuickLabelsDll.Tests
{
    /// <summary>
    /// A patient of its own (fresh ids each run) with an address, a primary dental plan, a referral to
    /// a doctor, an appointment next week and a label of its own; everything is removed again.
    /// </summary>
    public sealed class LabelPatient : IDisposable
    {
        public readonly int Id = new Random().Next(400000, 900000);
        public string LabelName => "QL test " + Id;
        public DateTime ApptDate = DateTime.Today.AddDays(7).AddHours(9);

        public LabelPatient(string labelRtf)
        {
            Sql("INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, addrid, status) VALUES (?, ?, true, 'Labelton', 'Quinn', 'R', ?, 1)", Id, Id, Id);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, last_name, first_name, mi, address_line1, city, state, zipcode, status, primdentalinsuredid, secdentalinsuredid, privacy_flags) VALUES (?, ?, 'Labelton', 'Quinn', 'R', '12 Tag Street', 'Springfield', 'IL', '627011234', 1, ?, 0, 0)", Id, Id, Id);
            Sql("INSERT INTO admin.address (addrid, street1, street2, city, state, zipcode) VALUES (?, '9 Referral Road', '', 'Shelbyville', 'IL', '62565')", Id);
            Sql("INSERT INTO admin.v_insured (insured_id, ins_plan_id) VALUES (?, ?)", Id, Id);
            Sql("INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name, group_name, group_number) VALUES (?, 'Tooth Mutual', 'Acme Group', 'G-42')", Id);
            Sql("INSERT INTO admin.referral (refid, reftype, lastname, firstname, mi, title, addrid) VALUES (?, 2, 'Target', 'Tom', 'J', 'Dr.', ?)", Id, Id);
            Sql("INSERT INTO admin.refacts (refactsid, refid, patid, refactstype, refactdate, refbytype) VALUES (?, ?, ?, 1, '2026-10-05', 2)", Id, Id, Id);
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, apptreason) VALUES (?, ?, ?, 'Cleaning')", Id, Id, ApptDate);
            Sql("INSERT INTO admin.quicklabel (defaultlabel, showinlist, labelname, labeltext, numcopies, previewheight, previewwidth) VALUES (false, true, ?, ?, 1, 100, 262)", LabelName, labelRtf);
        }

        public static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
            }
        }

        public void Dispose()
        {
            foreach (string table in new[] { "patient WHERE patid", "v_patient WHERE patient_id", "address WHERE addrid", "v_insured WHERE insured_id",
                "v_insurance_plans WHERE ins_id", "referral WHERE refid", "refacts WHERE refactsid", "appt WHERE apptid" })
            {
                Sql($"DELETE FROM admin.{table} = ?", Id);
            }
            Sql("DELETE FROM admin.quicklabel WHERE labelname = ?", LabelName);
        }
    }
}
