using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Xunit;
using static SqlParameters.TestParameters;

namespace interop.Tests
{
    /// <summary>
    /// Module1's adjustment type assignment, claim options and batch payment entrances, called as the native
    /// modules call them; each window is answered step by step by a timer on its modal loop. Rows are the tests' own.
    /// </summary>
    public unsafe class AssignClaimBatchTests
    {
        const int Guar = 978401;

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

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>
        /// Each step runs on the topmost open window once its type is the one named; each has its own timer, as
        /// a timer whose handler waits in a modal window does not tick again.
        /// </summary>
        static void Steps(params Tuple<string, Action<Form>>[] steps)
        {
            if (steps.Length == 0)
                return;
            var timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible);
                if (f == null || f.GetType().Name != steps[0].Item1)
                    return;
                timer.Stop();
                Steps(steps.Skip(1).ToArray());
                steps[0].Item2(f);
            };
            timer.Start();
        }

        static Tuple<string, Action<Form>> On(string form, Action<Form> act) => Tuple.Create(form, act);

        static void Check(CheckedListBox list, params byte[] ids)
        {
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, ids.Contains(((Rallato.PORep.FullDefRecord)list.Items[i]).Defid));
        }

        [Fact]
        public void AssignAdjustmentTypes_KeepsTheListsShownAndRefusesATypeInBoth()
        {
            Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid IN (241, 242)");
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 241, 'Batch courtesy'), (9, 242, '-Batch write-off')");
            bool warned = false;
            int lists = 0;
            try
            {
                Steps(On("AssignAdjustmentsDialog", f =>
                    {
                        var boxes = f.Controls.OfType<CheckedListBox>().ToArray();
                        lists = boxes.Length;
                        Check(boxes[0], 241);
                        Check(boxes[1], 241, 242);
                        ((Button)f.AcceptButton).PerformClick();
                    }),
                    On("MessageBoxForm", f => { warned = true; f.DialogResult = DialogResult.OK; }),
                    On("AssignAdjustmentsDialog", f =>
                    {
                        Check(f.Controls.OfType<CheckedListBox>().ToArray()[1], 242);
                        ((Button)f.AcceptButton).PerformClick();
                    }));
                byte[] note = Encoding.ASCII.GetBytes("Production and collections\0");
                fixed (byte* n = note)
                    Assert.Equal(1, Module1.NETW_LaunchAssignAdjustmentsTypesDialog(null, (sbyte*)n, 3));
                Assert.Equal(2, lists);
                Assert.True(warned);
                Assert.Equal("241", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'ADJUSTMENTS' AND optionkey = 'PRODUCTION'"));
                Assert.Equal("242", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'ADJUSTMENTS' AND optionkey = 'COLLECTIONS'"));
                Assert.Equal("242", RegFuncs.GetInfString("ADJUSTMENTS", "COLLECTIONS", null));
                Assert.Null(Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'ADJUSTMENTS' AND optionkey = 'COLLECTIONRPT'"));
            }
            finally
            {
                Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid IN (241, 242)");
                Sql("DELETE FROM admin.options WHERE optionsection = 'ADJUSTMENTS'");
                RegFuncs.WriteInfString("ADJUSTMENTS", "PRODUCTION", null);
                RegFuncs.WriteInfString("ADJUSTMENTS", "COLLECTIONS", null);
            }
        }

        [Fact]
        public void ClaimOptions_GiveTheChangedBitsOnOkAndTheGivenOnesOnCancel()
        {
            Steps(On("ClaimOptionsForm", f =>
            {
                ((RadioButton)f.Controls.Find("radioFee2", true)[0]).Checked = true;
                ((CheckBox)f.Controls.Find("checkAssignment", true)[0]).Checked = true;
                f.DialogResult = DialogResult.OK;
            }));
            // A dental carrier (flavor 1) with the office fee (bits 4 to 6 = 1) and a bit that the window does not show (bit 0).
            Assert.Equal(0x1 | 0x20 | 0x1000, Module1._LaunchClaimOptionsDialog(0x11, 1, 0));
            Steps(On("ClaimOptionsForm", f => f.DialogResult = DialogResult.Cancel));
            Assert.Equal(0x11, Module1._LaunchClaimOptionsDialog(0x11, 2, 0));
        }

        [Fact]
        public void BatchPayments_PostsEachPaymentOfTheBatchAndKeepsANegativeAmountOff()
        {
            Action clean = () =>
            {
                Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guar);
                Sql("DELETE FROM admin.patient WHERE patid = ?", Guar);
                Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", Guar);
                Sql("DELETE FROM admin.aging WHERE guarid = ?", Guar);
                Sql("DELETE FROM admin.totals WHERE provid = 'D411'");
                Sql("DELETE FROM admin.rsc WHERE rscid = 'D411'");
                Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = 241");
            };
            clean();
            // The host sets the factories up at its start.
            Module1.InitializeIocContainer();
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES ('D411', 1, 0, 'Bea', 'Batchprov')");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES (?, ?, ?, true, 1, 'Dbatchova', 'Bo', 'D411', 0, 0, 0, 0)", Guar, Guar, Guar);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES (?, ?, 1, 'Dbatchova', 'Bo', 'D411', 'D411')", Guar, Guar);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 200, 0, 0, 0, 0, 0)", Guar);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'D411', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 241, 'Batch cheque')");
            bool refused = false;
            string total = null;
            try
            {
                Steps(On("BatchPaymentForm", f => ((Button)f.Controls.Find("buttonAdd", true)[0]).PerformClick()),
                    On("SelectPatientForm", f => { f.Controls.OfType<TextBox>().Single().Text = "Dbatchova"; f.DialogResult = DialogResult.OK; }),
                    On("PaymentForm", f =>
                    {
                        // A negative amount: the window keeps OK off.
                        var manager = Field<Rallato.AccountAPI.Payments.IPaymentManager>(f, "_manager");
                        manager.ChangePaymentAmount(-5m);
                        Call(f, "DoValidationStuff");
                        refused = !Field<Button>(f, "_btnOK").Enabled;
                        manager.PaymentType = 241;
                        manager.ChangePaymentAmount(75m);
                        Call(f, "BtnOK_Click", null, EventArgs.Empty);
                    }),
                    On("BatchPaymentForm", f => { total = f.Controls.Find("labelTotal", true)[0].Text; ((Button)f.CancelButton).PerformClick(); }));
                Assert.Equal(1, Module1.LaunchBatchPaymentDialog());
                Assert.True(refused);
                Assert.Equal("1 payment(s), total 75.00", total);
                Assert.Equal(-75m, Convert.ToDecimal(Scalar("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ? AND proclogclass = 1", Guar)));

                // A batch that posts nothing answers 0.
                Steps(On("BatchPaymentForm", f => ((Button)f.CancelButton).PerformClick()));
                Assert.Equal(0, Module1.LaunchBatchPaymentDialog());
            }
            finally
            {
                clean();
            }
        }
    }
}
