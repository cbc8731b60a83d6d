using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>
    /// The ledger's charge adjustment with a provider chosen, through the entrance the native ledger calls, on a family
    /// whose aging row carries its aging date (as the program's aging writes it). Every row is the test's own.
    /// </summary>
    public class ChargeAdjustmentTests
    {
        const int Guar = 944411, Kid = 944412;

        static object Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql);
        }

        static void Clean()
        {
            Sql($"DELETE FROM admin.fullproclog WHERE guarid = {Guar}");
            Sql($"DELETE FROM admin.patient WHERE patid IN ({Guar}, {Kid})");
            Sql($"DELETE FROM admin.v_patient WHERE patient_id IN ({Guar}, {Kid})");
            Sql($"DELETE FROM admin.aging WHERE guarid = {Guar}");
            Sql("DELETE FROM admin.totals WHERE provid IN ('T443', 'T444')");
            Sql("DELETE FROM admin.rsc WHERE rscid IN ('T443', 'T444')");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 96");
        }

        [Fact]
        public void EnterAdjustment_PostsAChargeToTheChosenProvider()
        {
            Clean();
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES ('T443', 1, 0, 'Cy', 'Charger'), ('T444', 1, 0, 'Di', 'Charger')");
            Sql($"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES ({Guar}, {Guar}, {Guar}, true, 1, 'Chargely', 'Al', 'T443', 0, 0, 0, 0), ({Kid}, {Guar}, {Guar}, false, 1, 'Chargely', 'Ann', 'T443', 0, 0, 0, 0)");
            Sql($"INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES ({Guar}, {Guar}, 1, 'Chargely', 'Al', 'T443', 'T443'), ({Kid}, {Guar}, 1, 'Chargely', 'Ann', 'T443', 'T443')");
            Sql($"INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt, agingdate) VALUES ({Guar}, 100, 0, 0, 0, 0, 0, current_date)");
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) SELECT 0, 0, 0, p, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 FROM unnest(ARRAY['T443', 'T444']) p");
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 96, '+Chargely Rebill')");
            Pelnero.Common.Main.IocContainer.Initialize();
            int step = 0;
            var timer = new Timer { Interval = 400 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault();
                Func<string, Control> find = name => f.Controls.Find(name, true)[0];
                switch (step++)
                {
                    case 0: f.BeginInvoke((Action)(() => ((Button)find("_chargeButton")).PerformClick())); break;
                    case 1: find("_amountBox").Text = "25"; break;
                    case 2:
                        var types = (ComboBox)find("_typeCombo");
                        types.SelectedIndex = types.FindStringExact("Chargely Rebill");
                        var providers = (ComboBox)find("_specificProvidersCombo");
                        providers.SelectedIndex = providers.FindStringExact("T444");
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(providers, new object[] { EventArgs.Empty });
                        break;
                    default: timer.Stop(); ((Button)find("_okButton")).PerformClick(); break;
                }
            };
            try
            {
                timer.Start();
                Assert.Equal(1, AdjustmentController.LaunchEnterAdjustmentForm(IntPtr.Zero, Kid, false));
                Assert.Equal("T444 25.0000", Sql($"SELECT provid || ' ' || amt FROM admin.fullproclog WHERE guarid = {Guar} AND proclogclass = 2"));
                Assert.Equal(125m, Convert.ToDecimal(Sql($"SELECT aging0to30 FROM admin.aging WHERE guarid = {Guar}")));
            }
            finally
            {
                timer.Dispose();
                Clean();
            }
        }
    }
}
