using System;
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
            Sql($"INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, addrid, status) VALUES ({Id}, {Id}, true, 'Labelton', 'Quinn', 'R', {Id}, 1)");
            Sql($"INSERT INTO admin.v_patient (patient_id, guar_id, last_name, first_name, mi, address_line1, city, state, zipcode, status, primdentalinsuredid, secdentalinsuredid, privacy_flags) VALUES ({Id}, {Id}, 'Labelton', 'Quinn', 'R', '12 Tag Street', 'Springfield', 'IL', '627011234', 1, {Id}, 0, 0)");
            Sql($"INSERT INTO admin.address (addrid, street1, street2, city, state, zipcode) VALUES ({Id}, '9 Referral Road', '', 'Shelbyville', 'IL', '62565')");
            Sql($"INSERT INTO admin.v_insured (insured_id, ins_plan_id) VALUES ({Id}, {Id})");
            Sql($"INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name, group_name, group_number) VALUES ({Id}, 'Tooth Mutual', 'Acme Group', 'G-42')");
            Sql($"INSERT INTO admin.referral (refid, reftype, lastname, firstname, mi, title, addrid) VALUES ({Id}, 2, 'Target', 'Tom', 'J', 'Dr.', {Id})");
            Sql($"INSERT INTO admin.refacts (refactsid, refid, patid, refactstype, refactdate, refbytype) VALUES ({Id}, {Id}, {Id}, 1, '2026-10-05', 2)");
            Sql($"INSERT INTO admin.appt (apptid, patid, apptdate, apptreason) VALUES ({Id}, {Id}, '{ApptDate:yyyy-MM-dd HH:mm}', 'Cleaning')");
            Sql($"INSERT INTO admin.quicklabel (defaultlabel, showinlist, labelname, labeltext, numcopies, previewheight, previewwidth) VALUES (false, true, '{LabelName}', '{labelRtf}', 1, 100, 262)");
        }

        public static void Sql(string statement)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery(statement, null);
            }
        }

        public void Dispose()
        {
            foreach (string table in new[] { "patient WHERE patid", "v_patient WHERE patient_id", "address WHERE addrid", "v_insured WHERE insured_id",
                "v_insurance_plans WHERE ins_id", "referral WHERE refid", "refacts WHERE refactsid", "appt WHERE apptid" })
            {
                Sql($"DELETE FROM admin.{table} = {Id}");
            }
            Sql($"DELETE FROM admin.quicklabel WHERE labelname = '{LabelName}'");
        }
    }
}
