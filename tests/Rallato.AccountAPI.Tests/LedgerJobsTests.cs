using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Insurance_Benifits.Managers;
using Rallato.AccountAPI.Payments.Business;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>
    /// The ledger's adjustment window and the insurance benefit reset, from the entrances the native ledger and
    /// Module1 call, on the practice database stand-in. Every row is the test's own.
    /// </summary>
    public class LedgerJobsTests
    {
        const int Guar = 944401, Kid = 944402, Plan = 944401, OtherPlan = 944403;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static decimal Number(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return Convert.ToDecimal(con.ExecuteSQLScalarQuery(sql, Parameters(values)));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", Guar, Kid);
            Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", Guar, Kid);
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.totals WHERE provid = 'T442'");
            Sql("DELETE FROM admin.rsc WHERE rscid = 'T442'");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 98");
            Sql("DELETE FROM admin.claim WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.insured WHERE insuredid IN (?, ?)", Plan, OtherPlan);
            Sql("DELETE FROM admin.inscarrier WHERE insid IN (?, ?)", Plan, OtherPlan);
        }

        [Fact]
        public void EnterAdjustment_PostsACreditOnceATypeIsChosen()
        {
            Clean();
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES ('T442', 1, 0, 'Ada', 'Adjuster')");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES (?, ?, ?, true, 1, 'Adjley', 'Al', 'T442', 0, 0, 0, 0), (?, ?, ?, false, 1, 'Adjley', 'Ann', 'T442', 0, 0, 0, 0)",
                Guar, Guar, Guar, Kid, Guar, Guar);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES (?, ?, 1, 'Adjley', 'Al', 'T442', 'T442'), (?, ?, 1, 'Adjley', 'Ann', 'T442', 'T442')",
                Guar, Guar, Kid, Guar);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 100, 0, 0, 0, 0, 0)", Guar);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'T442', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, amt, chartstatus, proclogclass, procdate, createdate, proccodeid) VALUES (?, ?, 'T442', 100, 102, 9, current_date, current_date, 0)", Guar, Kid);
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 98, '-Adjley Courtesy')");
            bool okWithoutType = true;
            int step = 0;
            var timer = new Timer { Interval = 400 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault();
                Control Find(string name) => f.Controls.Find(name, true)[0];
                switch (step++)
                {
                    // The Enter Adjustment choice; the credit window opens from its click, after this tick.
                    case 0: f.BeginInvoke((Action)(() => ((Button)Find("_creditButton")).PerformClick())); break;
                    case 1: Find("_amountBox").Text = "15"; break;
                    case 2:
                        okWithoutType = Find("_okButton").Enabled;
                        var types = (ComboBox)Find("_typeCombo");
                        types.SelectedIndex = types.FindStringExact("Adjley Courtesy");
                        break;
                    default: timer.Stop(); ((Button)Find("_okButton")).PerformClick(); break;
                }
            };
            try
            {
                timer.Start();
                Assert.Equal(1, AdjustmentController.LaunchEnterAdjustmentForm(IntPtr.Zero, Kid, false));
                Assert.False(okWithoutType);
                Assert.Equal(-15m, Number("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ? AND proclogclass = 2", Guar));
                Assert.Equal(85m, Number("SELECT aging0to30 FROM admin.aging WHERE guarid = ?", Guar));
            }
            finally
            {
                timer.Dispose();
                Clean();
            }
        }

        [Fact]
        public void PurgeForSpecificPlan_RollsThisYearsBenefitsIntoLastYear()
        {
            Clean();
            Sql("INSERT INTO admin.inscarrier (insid, insconame, renewmon) VALUES (?, 'Purge Mutual', 1)", Plan);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, fambenefits, fambenefitslastyr, famstddedmet, famprvdedmet, famotherdedmet, famstddedlastyr, famprvdedlastyr, famotherdedlastyr) VALUES (?, ?, ?, 300, 120, 50, 0, 0, 0, 0, 0)", Plan, Plan, Guar);
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid, primbenefits, primbenefitslastyr, primstdded, secbenefits, secbenefitslastyr) VALUES (?, ?, ?, true, 1, 'Purgely', 'Pam', ?, 0, 0, 0, 300, 10, 50, 0, 0), (?, ?, ?, false, 1, 'Purgely', 'Pip', 0, ?, 0, 0, 0, 0, 0, 80, 0)",
                Guar, Guar, Guar, Plan, Kid, Guar, Guar, Plan);
            try
            {
                // A plan that is not there purges nothing.
                Assert.False(new PurgeInsBenefitsManager().PurgeForSpecificPlan(Plan + 1));
                Assert.True(new PurgeInsBenefitsManager().PurgeForSpecificPlan(Plan));
                Assert.Equal(300m, Number("SELECT fambenefitslastyr FROM admin.insured WHERE insuredid = ?", Plan));
                Assert.Equal(0m, Number("SELECT fambenefits + famstddedmet FROM admin.insured WHERE insuredid = ?", Plan));
                // Each patient at the position that holds the plan: the guarantor as primary, the child as secondary.
                Assert.Equal(350m, Number("SELECT primbenefitslastyr + primstddedlastyr FROM admin.patient WHERE patid = ?", Guar));
                Assert.Equal(80m, Number("SELECT secbenefitslastyr - secbenefits FROM admin.patient WHERE patid = ?", Kid));
            }
            finally
            {
                Clean();
            }
        }

        // Re-purging one plan from the repurge dialog leaves another plan that renews this month, and its claim, alone.
        [Fact]
        public void PurgeForSpecificPlan_LeavesTheOtherPlansRenewingThisMonth()
        {
            Clean();
            int month = DateTime.Today.Month;
            Sql("INSERT INTO admin.inscarrier (insid, insconame, renewmon) VALUES (?, 'Purge Mutual', ?), (?, 'Other Mutual', ?)", Plan, month, OtherPlan, month);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, fambenefits, fambenefitslastyr, famstddedmet, famprvdedmet, famotherdedmet, famstddedlastyr, famprvdedlastyr, famotherdedlastyr) VALUES (?, ?, ?, 300, 0, 0, 0, 0, 0, 0, 0), (?, ?, ?, 200, 0, 0, 0, 0, 0, 0, 0)",
                Plan, Plan, Guar, OtherPlan, OtherPlan, Kid);
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid, primbenefits, primbenefitslastyr, primstdded, secbenefits, secbenefitslastyr) VALUES (?, ?, ?, true, 1, 'Purgely', 'Pam', ?, 0, 0, 0, 300, 0, 0, 0, 0), (?, ?, ?, false, 1, 'Purgely', 'Pip', ?, 0, 0, 0, 200, 0, 0, 0, 0)",
                Guar, Guar, Guar, Plan, Kid, Guar, Guar, OtherPlan);
            // The other plan's claim, paid this month: its 50.00 is already in that plan's 200.00.
            Sql("INSERT INTO admin.claim (claimtype, status, instype, guarid, patid, inspartyid, insid, insuredid, datesent, datereceived, totalreceived, stdded, prvded, otherded, bended) VALUES (2, 2, 0, ?, ?, ?, ?, ?, current_date - 5, current_date, 50, 0, 0, 0, 1)",
                Guar, Kid, Kid, OtherPlan, OtherPlan);
            try
            {
                Assert.True(new PurgeInsBenefitsManager().PurgeForSpecificPlan(Plan));
                Assert.Equal(0m, Number("SELECT fambenefits FROM admin.insured WHERE insuredid = ?", Plan));
                Assert.Equal(200m, Number("SELECT fambenefits FROM admin.insured WHERE insuredid = ?", OtherPlan));
                Assert.Equal(200m, Number("SELECT primbenefits FROM admin.patient WHERE patid = ?", Kid));
            }
            finally
            {
                Clean();
            }
        }
    }
}
