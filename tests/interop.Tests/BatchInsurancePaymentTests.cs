using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClaimsApi.Dao.ClaimStatus;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace interop.Tests
{
    /// <summary>
    /// 144's batch insurance payment window as the native ledger opens it (Module1._ShowBatchInsurancePaymentsDialog,
    /// electronic EOBs): the test's remittance pays the test's claim; a negative paid amount is refused, then the
    /// EOB's amounts are posted: a ledger credit that 266's claim status reads as the claim's payment.
    /// </summary>
    public unsafe class BatchInsurancePaymentTests
    {
        const int Guar = 945101, Claim = 945102, Proc1 = 945111, Proc2 = 945112, Eob = 945121, EobClaim = 945131, Carrier = 945141;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Parameters(values));
        }

        static object Get(object o, string name) =>
            o.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        static void Clean()
        {
            Sql("DELETE FROM admin.inspayment_view WHERE claimid = ?", Claim);
            Sql("DELETE FROM admin.fullproclog WHERE procid IN (?, ?)", Proc1, Proc2);
            Sql("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", Claim);
            Sql("DELETE FROM admin.claim WHERE claimid = ?", Claim);
            Sql("DELETE FROM admin.patient WHERE patid = ?", Guar);
            Sql("DELETE FROM admin.inscarrier WHERE insid = ?", Carrier);
            Sql("DELETE FROM admin.eobclaimproc WHERE eobclaimid = ?", EobClaim);
            Sql("DELETE FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim);
            Sql("DELETE FROM admin.eobclaimbatch WHERE eobid = ?", Eob);
        }

        [Fact]
        public void ElectronicEob_NegativeAmountRefused_ThenPostedToTheClaim()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES (?, ?, ?, true, 1, 'Batchley', 'Bea', 0, 0, 0, 0)", Guar, Guar, Guar);
            Sql("INSERT INTO admin.inscarrier (insid, insconame) VALUES (?, 'Batch Dental Co')", Carrier);
            Sql("INSERT INTO admin.claim (claimid, claimtype, status, sentclaimstatus, instype, guarid, patid, inspartyid, insid, secinsid, datesent, dateofclaim, totalbilled, est, totalreceived, claimguid, provid) VALUES (?, 2, 1, 3, 0, ?, ?, ?, ?, 0, current_date - 20, current_date - 21, 250, 180, 0, ?, 'BIP1')", Claim, Guar, Guar, Guar, Carrier, "G" + Claim);
            Sql("INSERT INTO admin.fullproclog (procid, guarid, patid, amt, proclogclass, chartstatus, procdate, claimid, proccodeid, amtpriminspaid) VALUES (?, ?, ?, 150, 9, 102, current_date - 21, ?, 0, 0), (?, ?, ?, 100, 9, 102, current_date - 21, ?, 0, 0)", Proc1, Guar, Guar, Claim, Proc2, Guar, Guar, Claim);
            Sql("INSERT INTO admin.claimproceduresx_view (procid, theclaimsclaimid, claimid, adacode, amt, amtpreauth, amtpriminspaid, procdate, patid, guarid, insid, instype, status, proccodeid, proclogorder) VALUES (?, ?, ?, 'D2391', 150, 0, 0, current_date - 21, ?, ?, ?, 0, 1, 0, 1), (?, ?, ?, 'D1110', 100, 0, 0, current_date - 21, ?, ?, ?, 0, 1, 0, 2)",
                Proc1, Claim, Claim, Guar, Guar, Carrier, Proc2, Claim, Claim, Guar, Guar, Carrier);
            Sql("INSERT INTO admin.eobclaimbatch (eobid, status, payorname, amt) VALUES (?, 0, 'Batch Dental Co', 170)", Eob);
            Sql("INSERT INTO admin.eobclaim (eobclaimid, eobid, dtxclaimid, estatus, statuscode, claimpayamt, eobclaimamt, patlastname, patfirstname, claimguid) VALUES (?, ?, ?, 0, 1, 170, 250, 'Batchley', 'Bea', ?)", EobClaim, Eob, Claim, "G" + Claim);
            Sql("INSERT INTO admin.eobclaimproc (eobclaimid, eobclaimprocorder, eobproccode, rallatoprocid, proccharge, procpmtamt) VALUES (?, 1, 'D2391', ?, 150, 100), (?, 2, 'D1110', ?, 100, 70)", EobClaim, Proc1, EobClaim, Proc2);
            string refused = null;
            int refusedId = -1, postedId = 0;
            int step = 0;
            // Mono's timer does not tick again while its handler runs, so a second one closes the message box.
            var closer = new Timer { Interval = 500 };
            closer.Tick += delegate
            {
                closer.Stop();
                Form box = Application.OpenForms.Cast<Form>().Last();
                refused = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string;
                box.Close();
            };
            var timer = new Timer { Interval = 400 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (f == null)
                    return;
                int index = ((IList)Get(f, "Claims")).Cast<object>().ToList().FindIndex(c => (int)Get(c, "EOBClaimID") == EobClaim);
                Call(f, "SelectClaim", index);
                if (step++ == 0)
                {
                    object first = ((IList)Get(f, "Procedures"))[0];
                    first.GetType().GetProperty("Paid").SetValue(first, -5m);
                    closer.Start();
                    refusedId = (int)Call(f, "PostSelectedClaim");
                }
                else
                {
                    timer.Stop();
                    postedId = (int)Call(f, "PostSelectedClaim");
                    f.Close();
                }
            };
            try
            {
                timer.Start();
                Module1._ShowBatchInsurancePaymentsDialog(null, true);

                Assert.Equal(0, refusedId);
                Assert.Contains("Negative value not allowed", refused);
                Assert.NotEqual(0, postedId);
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.inspayment_view WHERE claimid = ?", Claim)));
                Assert.Equal(-170m, Convert.ToDecimal(Scalar("SELECT amt FROM admin.fullproclog WHERE claimid = ? AND proclogclass = 3 AND chartstatus = 90", Claim)));
                // It lands with the claim's provider and the day it was entered, as the payment searches and reports read it.
                Assert.Equal("BIP1", Scalar("SELECT provid FROM admin.inspayment_view WHERE claimid = ?", Claim));
                Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("SELECT createdate FROM admin.inspayment_view WHERE claimid = ?", Claim)).Date);
                Assert.Equal(100m, Convert.ToDecimal(Scalar("SELECT amtpriminspaid FROM admin.fullproclog WHERE procid = ?", Proc1)));
                Assert.Equal(2, Convert.ToInt32(Scalar("SELECT status FROM admin.claim WHERE claimid = ?", Claim)));
                Assert.Equal(170m, Convert.ToDecimal(Scalar("SELECT totalreceived FROM admin.claim WHERE claimid = ?", Claim)));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT estatus FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim)));
                var claimInfo = new ClaimStatusDao().GetClaimRecordInformation(Claim, new ConnectionDao().Get());
                Assert.True(claimInfo.ClaimHasPayment);
                Assert.False(claimInfo.IsHistory);
            }
            finally
            {
                timer.Dispose();
                closer.Dispose();
                Clean();
            }
        }
    }
}
