using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace interop.Tests
{
    /// <summary>
    /// 144's ledger windows through the wrappers the native ledger calls, each window driven by a
    /// timer on its modal loop. Every row is the test's own.
    /// </summary>
    public unsafe class LedgerWrapperTests
    {
        const int Guar = 944201, Kid = 944202;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static decimal Sum(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return Convert.ToDecimal(con.ExecuteSQLScalarQuery(sql, Parameters(values)));
        }

        static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        static void Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>Runs each step on the open window, one per tick.</summary>
        static void Steps(params Action<Form>[] steps)
        {
            int i = 0;
            var timer = new Timer { Interval = 400 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (f == null)
                    return;
                if (i == steps.Length - 1)
                    timer.Stop();
                steps[i++](f);
            };
            timer.Start();
        }

        /// <summary>A date typed into the picker and committed, as the user's Enter does.</summary>
        static void CommitDate(Form f, string name, DateTime date)
        {
            var picker = Find<DateTimePicker>(f, name);
            picker.Value = date;
            Call(picker, "OnValueChangesCommitted", EventArgs.Empty);
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", Guar, Kid);
            Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", Guar, Kid);
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.totals WHERE provid = 'T441'");
            Sql("DELETE FROM admin.rsc WHERE rscid = 'T441'");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 97");
            Sql("DELETE FROM admin.taxdiscountdefinition WHERE defid = 94401");
        }

        static void Family()
        {
            Clean();
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES ('T441', 1, 0, 'Tess', 'Taxman')");
            // The practice's users are read once per process (an earlier test may have read them before this provider).
            Rallato.POAssist.RallatoSysCache.Users.Refresh();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES (?, ?, ?, true, 1, 'Taxley', 'Tom', 'T441', 0, 0, 0, 0), (?, ?, ?, false, 1, 'Taxley', 'Tia', 'T441', 0, 0, 0, 0)",
                Guar, Guar, Guar, Kid, Guar, Guar);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES (?, ?, 1, 'Taxley', 'Tom', 'T441', 'T441'), (?, ?, 1, 'Taxley', 'Tia', 'T441', 'T441')", Guar, Guar, Kid, Guar);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 200, 0, 0, 0, 0, 0)", Guar);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'T441', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, amt, chartstatus, proclogclass, procdate, createdate, proccodeid) VALUES (?, ?, 'T441', 200, 102, 9, current_date, current_date, 0)", Guar, Kid);
        }

        [Fact]
        public void TaxDiscount_PostsTheDiscountOfTheDaysProceduresAsACreditAdjustment()
        {
            Family();
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 97, '-Senior Discount')");
            Sql("INSERT INTO admin.taxdiscountdefinition (defid, description, procadjid, type, percent, rounded) VALUES (94401, 'Senior discount 10%', 97, 0, 10, 0)");
            bool okOnEmptyDay = true, okToday = false;
            try
            {
                Steps(
                    // A day without procedures: the window warns and OK stays off.
                    f => CommitDate(f, "_proceduresDateTimePicker", DateTime.Today.AddDays(-3)),
                    f => Find<ListView>(f, "_definitionsList").Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("Senior")).Selected = true,
                    f => { okOnEmptyDay = Find<Button>(f, "_okButton").Enabled; CommitDate(f, "_proceduresDateTimePicker", DateTime.Today); },
                    f => { okToday = Find<Button>(f, "_okButton").Enabled; Call(f, "OnOkButtonClick", null, EventArgs.Empty); f.DialogResult = DialogResult.OK; });
                int none = 0;
                TaxDiscountWrapper.Build(null, Kid, &none, 0, false, false).Launch();

                Assert.False(okOnEmptyDay);
                Assert.True(okToday);
                // 10% of the day's 200, a credit adjustment (class 2) on the guarantor's ledger, and the aging follows.
                Assert.Equal(-20m, Sum("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ? AND proclogclass = 2", Guar));
                Assert.Equal(180m, Sum("SELECT aging0to30 FROM admin.aging WHERE guarid = ?", Guar));
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void PostDatedCheques_ListsThePatientsChequesUnderItsBalance()
        {
            Family();
            Sql("UPDATE admin.patient SET patguid = 'T441-PDC' WHERE patid = ?", Guar);
            Sql("UPDATE admin.v_patient SET patient_guid = 'T441-PDC' WHERE patient_id = ?", Guar);
            Sql("DELETE FROM admin.v_postdatedcheque WHERE chequeid = 944601");
            Sql("INSERT INTO admin.v_postdatedcheque (chequeid, patid, guarpatid, chequeamt, chequedate, createdate, chequenumber, provid, firstname, lastname, guarfirstname, guarlastname) VALUES (944601, ?, ?, 50, current_date + 10, current_date, '1001', 'T441', 'Tom', 'Taxley', 'Tom', 'Taxley')", Guar, Guar);
            string left = null;
            Steps(f =>
            {
                left = Find<Label>(f, "_balMinChequesLbl").Text;
                f.Close();
            });
            try
            {
                // The patient's balance is read with c-tree's "call admin.sp_getpatientbalance(?)" (a function on the stand-in).
                Assert.Equal(1, new PostDatedChequesLaunchWrap().LaunchPostDatedCheques(Guar));
                Assert.Equal(150m.ToString("N"), left);
            }
            finally
            {
                Sql("DELETE FROM admin.v_postdatedcheque WHERE chequeid = 944601");
                Clean();
            }
        }
    }
}
