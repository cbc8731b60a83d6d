using System;
using System.Linq;
using Rallato.AccountAPI.PaymentPlan;
using Rallato.AccountAPI.PaymentPlan.Managers;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>The "Future Due Payment Plan Update" task as the recurring task engine runs it (ProcessTask with the stored settings).</summary>
    public class PaymentPlanTests
    {
        const int Pat = 944311, Slip = 944312, Code = 944311, Fmt = 61;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static string Row(string sql, params object[] parameters)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                object row = con.ExecuteSQLQuerySelect(sql, Parameters(parameters))[0];
                return row is System.Collections.Generic.List<object> values ? string.Join("|", values) : Convert.ToString(row);
            }
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.reports WHERE rptid IN (SELECT rptrecordid FROM admin.claim WHERE patid = ?)", Pat);
            foreach (string t in new[] { "claim", "fullproclog", "payplan", "patient" })
                Sql($"DELETE FROM admin.{t} WHERE patid IN (?, ?)", Pat, Slip);
            Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", Pat, Slip);
            Sql("DELETE FROM admin.insured WHERE insuredid = ?", Pat);
            Sql("DELETE FROM admin.v_insured WHERE insured_id = ?", Pat);
            Sql("DELETE FROM admin.v_insurance_plans WHERE ins_id = ?", Pat);
            Sql("DELETE FROM admin.inscarrier WHERE insid = ?", Pat);
            Sql("DELETE FROM admin.fulldef WHERE deftype = 13 AND defid = ?", Fmt);
            Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Code);
            Sql("DELETE FROM admin.provider_view WHERE provid IN ('B41', 'B42')");
            Sql("DELETE FROM admin.v_provider WHERE provider_id IN ('B41', 'B42')");
            Sql("DELETE FROM admin.totals WHERE provid = 'B41'");
        }

        static bool Run(string provider)
        {
            var settings = new PaymentPlanData { AllProviders = false };
            settings.ProviderList.Add(provider);
            var task = new PaymentPlanManager();
            return task.ProcessTask(task.SerializePayPlanData(settings), (level, text) => { }, () => { });
        }

        // A patient with dental insurance owes 300.00 in 100.00 charges (plan of provider B41, whose primary
        // provider is B42), and another patient's plan names a provider that the practice does not have.
        [Fact]
        public void TaskPostsTheMonthsChargeOnceAndFilesItsClaim()
        {
            Clean();
            Sql("INSERT INTO admin.provider_view (provid, provtype, provclass, firstname, lastname, inactive) VALUES ('B41', 1, 0, 'Bea', 'Planner', false), ('B42', 1, 1, 'Bo', 'Primus', false)");
            Sql("INSERT INTO admin.v_provider (provider_id, first_name, mi, last_name) VALUES ('B41', 'Bea', '', 'Planner'), ('B42', 'Bo', '', 'Primus')");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, donotbillinsflag, treatmentarea, paintid) VALUES (?, 'PP441', 'Payment plan charge', false, 0, 0)", Code);
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (13, ?, 'ADA2006     ADA 2006 Claim Form')", Fmt);
            Sql("INSERT INTO admin.inscarrier (insid, insconame, claimfmt) VALUES (?, 'Planwide Mutual', ?)", Pat, Fmt);
            Sql("INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name) VALUES (?, 'Planwide Mutual')", Pat);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, idnum, sigonfile) VALUES (?, ?, ?, 'PW-5521', 1)", Pat, Pat, Pat);
            Sql("INSERT INTO admin.v_insured (insured_id, ins_plan_id, ins_party_id, id_num) VALUES (?, ?, ?, 'PW-5521')", Pat, Pat, Pat);
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, true, 1, 'Planner', 'Paula', 'B42'), (?, ?, ?, true, 1, 'Slipley', 'Sam', 'B42')",
                Pat, Pat, Pat, Slip, Slip, Slip);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, pri_provider_id, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, 1, 'Planner', 'Paula', 'B42', ?, 0), (?, ?, 1, 'Slipley', 'Sam', 'B42', 0, 0)",
                Pat, Pat, Pat, Slip, Slip);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, financecharges, financechargeytd) VALUES (0, 0, 0, 'B41', 0, 0)");
            Sql("INSERT INTO admin.payplan (patid, guarid, provid, payplandate, total, chargeamt, firstchargedate, initcharge, lastcharge, totalcharges, proccode, proccodeid, totalchargesnum, chargesmadenum, chargesremnum, autoflag, payplantype) VALUES " +
                "(?, ?, 'B41', CURRENT_DATE - 40, 300, 100, CURRENT_DATE - 10, 0, 0, 0, 'PP441', ?, 3, 0, 3, 2, 0), (?, ?, 'B4X', CURRENT_DATE - 40, 200, 50, CURRENT_DATE - 10, 0, 0, 0, 'PP441', ?, 4, 0, 4, 1, 0)",
                Pat, Pat, Code, Slip, Slip, Code);
            try
            {
                // The unknown provider stops the run: nothing is posted.
                Assert.False(Run("B4X"));
                Assert.Equal("0", Row("SELECT count(*) FROM admin.fullproclog WHERE patid = ?", Slip));
                Assert.Equal("0.0000|0", Row("SELECT totalcharges, chargesmadenum FROM admin.payplan WHERE patid = ?", Slip));

                Assert.True(Run("B41"));
                // A second run in the same month finds the month charged.
                Assert.True(Run("B41"));
                Assert.Equal("100.0000|1|2", Row("SELECT totalcharges, chargesmadenum, chargesremnum FROM admin.payplan WHERE patid = ?", Pat));
                string claim = Row("SELECT claimid FROM admin.claim WHERE patid = ?", Pat);
                Assert.Equal($"102|100.0000|B41|{claim}", Row("SELECT chartstatus, amt, provid, claimid FROM admin.fullproclog WHERE patid = ?", Pat));
                // The claim: billed by the procedure's provider and paid to it, rendered by the patient's primary
                // provider (the office's default options), printed to a report request of the carrier's format.
                Assert.Equal($"2|1|2|B41|B42|B41|{Pat}|{Fmt}|100.0000|ADA 2006 Claim Form|Prim. Ins.(ADA2006) Planner, Paula -Planwide Mutual",
                    Row("SELECT c.claimtype, c.status, c.sentclaimstatus, c.provid, c.renderprovid, c.payrscid, c.insid, c.claimfmt, c.totalbilled, r.rptname, r.descript FROM admin.claim c JOIN admin.reports r ON r.rptid = c.rptrecordid WHERE c.patid = ?", Pat));
                Assert.Equal("100.0000", Row("SELECT financecharges FROM admin.totals WHERE provid = 'B41'"));
            }
            finally
            {
                Clean();
            }
        }
    }
}
