using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.PORep;
using Xunit;

namespace interop.Tests
{
    /// <summary>
    /// Module1's entrances, called as the native modules call them (their records
    /// built byte by byte at the offsets the bridge reads); windows answered by a timer. Rows are the tests' own.
    /// </summary>
    public unsafe class Module1EntranceTests
    {
        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (object value in values)
                    {
                        var p = cmd.CreateParameter();
                        p.Value = value;
                        cmd.Parameters.Add(p);
                    }
                    return cmd.ExecuteScalar();
                }
            }
        }

        static void Answer<T>(Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null)
                    return;
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        // Clicks the dialog's OK with a mistake in it: the message that it shows is answered, and the dialog must stay open.
        static void Refused(Form dialog)
        {
            string message = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Visible);
                if (box == null)
                    return;
                timer.Stop();
                message = string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text));
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.NotNull(message);
            Assert.True(dialog.Visible);
        }

        static void Put(byte[] b, int offset, string s) => Encoding.ASCII.GetBytes(s).CopyTo(b, offset);

        [Fact]
        public void Appointment_IsWrittenBrokenAndDeletedAndAnUnsavedOneIsLeftAlone()
        {
            Sql("DELETE FROM admin.appt WHERE patid = 987501");
            byte[] appt = new byte[352];
            BitConverter.GetBytes(987501).CopyTo(appt, 74);
            BitConverter.GetBytes(DateTime.Today.AddDays(3).ToRallatoDate()).CopyTo(appt, 17);
            Put(appt, 22, "OP1");
            Put(appt, 27, "DDS1");
            Put(appt, 33, "Entrance, Ella");
            Put(appt, 112, "Exam");
            BitConverter.GetBytes((short)30).CopyTo(appt, 78);
            appt[173] = 9; appt[174] = 30; appt[177] = 1;
            try
            {
                fixed (byte* a = appt)
                {
                    Assert.Equal(1, Module1._WriteAppointment(null, (APPT_REC*)a, 1, null));
                    int id = BitConverter.ToInt32(appt, 13);
                    Assert.Equal(987501L, Convert.ToInt64(Scalar("SELECT patid FROM admin.appt WHERE apptid = ?", id)));
                    Assert.Equal(1, Module1._BreakAppointment((APPT_REC*)a));
                    Assert.NotNull(Scalar("SELECT brokendate FROM admin.appt WHERE apptid = ?", id));
                    Assert.Equal(1, Module1._DeleteAppointment((APPT_REC*)a));
                    Assert.Null(Scalar("SELECT apptid FROM admin.appt WHERE apptid = ?", id));

                    // An appointment that was never saved (id 0) is neither broken nor deleted.
                    BitConverter.GetBytes(0).CopyTo(appt, 13);
                    Assert.Equal(0, Module1._BreakAppointment((APPT_REC*)a));
                    Assert.Equal(0, Module1._DeleteAppointment((APPT_REC*)a));
                }
            }
            finally
            {
                Sql("DELETE FROM admin.appt WHERE patid = 987501");
            }
        }

        [Fact]
        public void PlannedProcedures_AreCompletedTogetherOrNotAtAll_UpdatedAndDeleted()
        {
            Sql("DELETE FROM admin.fullproclog WHERE patid = 987511");
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, provid, amt) VALUES " +
                "(987511, 987511, 987511, 105, '2026-01-05', 1, 'DDS1', 80), (987512, 987511, 987511, 105, '2026-01-06', 1, 'DDS1', 90), (987513, 987511, 987511, 102, '2026-01-07', 1, 'DDS1', 10)");
            try
            {
                // One of the batch is already complete: nothing is written.
                int[] mixed = { 987511, 987513 };
                fixed (int* ids = mixed)
                    Assert.Equal(0, Module1.SetTreatmentPlanProcsComplete(ids, 2));
                Assert.Equal(105L, Convert.ToInt64(Scalar("SELECT chartstatus FROM admin.fullproclog WHERE procid = 987511")));

                int[] planned = { 987511, 987512 };
                fixed (int* ids = planned)
                    Assert.Equal(1, Module1.SetTreatmentPlanProcsComplete(ids, 2));
                Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.fullproclog WHERE procid IN (987511, 987512) AND chartstatus = 102 AND procdate = CURRENT_DATE")));
                Assert.Equal(new DateTime(2026, 1, 5), Convert.ToDateTime(Scalar("SELECT invalidasofflagstpdate FROM admin.fullproclog WHERE procid = 987511")));

                // The module's changed record (fee in cents at offset 51) is written back.
                byte[] proc = new byte[186];
                BitConverter.GetBytes(987511).CopyTo(proc, 13);
                BitConverter.GetBytes(987513).CopyTo(proc, 17);
                proc[25] = 102;
                BitConverter.GetBytes(new DateTime(2026, 1, 7).ToRallatoDate()).CopyTo(proc, 27);
                BitConverter.GetBytes(1).CopyTo(proc, 31);
                Put(proc, 45, "DDS1");
                BitConverter.GetBytes(12345).CopyTo(proc, 51);
                fixed (byte* p = proc)
                    Assert.Equal(1, Module1.UpdateExistingProcedure((PROCEDURE*)p, 1));
                Assert.Equal(123.45m, Convert.ToDecimal(Scalar("SELECT amt FROM admin.fullproclog WHERE procid = 987513")));

                // Deleting by query: No keeps the procedure, a plain delete removes it.
                Answer<Form>(f => f.DialogResult = DialogResult.No);
                Assert.Equal(0, Module1.DeleteProcedure(987513, 1));
                Assert.Equal(1, Module1.DeleteProcedure(987513, 0));
                Assert.Null(Scalar("SELECT procid FROM admin.fullproclog WHERE procid = 987513"));
            }
            finally
            {
                Sql("DELETE FROM admin.fullproclog WHERE patid = 987511");
            }
        }

        [Fact]
        public void DeprecatedCodes_InAppointmentReasonsAreFound()
        {
            Sql("DELETE FROM admin.fulldef WHERE deftype = 5 AND defid = 251");
            Sql("DELETE FROM admin.proccode WHERE proccodeid = 987521");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, replacementcode) VALUES (987521, 'D9875', 'D9876')");
            try
            {
                Sql("INSERT INTO admin.fulldef (deftype, defid, descript, adacode) VALUES (5, 251, 'Old exam', 'D9875')");
                Assert.Equal(1, Module1.NETW_AreDeprecatedCodesUsedInAppointmentReasons());
            }
            finally
            {
                Sql("DELETE FROM admin.fulldef WHERE deftype = 5 AND defid = 251");
                Sql("DELETE FROM admin.proccode WHERE proccodeid = 987521");
            }
        }

        [Fact]
        public void TimePattern_RefusesAForeignBlockAndGivesBackPatternAndLength()
        {
            string pattern = "11";
            int length = 0;
            var wrap = new EditTimePatternFormWrap();
            Answer<Form>(f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = "1193";
                Refused(f);
                f.Controls.OfType<TextBox>().Single().Text = "1123";
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.True(wrap.ShowEditTimePatternForm(null, ref pattern, ref length, 2, 18, false));
            Assert.Equal("1123", pattern);
            Assert.Equal(40, length);
        }

        [Fact]
        public void DaySheetTypes_DxPortSetupAndCdtNotice_KeepTheirChoices()
        {
            Sql("DELETE FROM admin.fulldef WHERE deftype IN (6, 9) AND defid = 252");
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 252, 'Entrance check'), (9, 252, 'Entrance adj')");
            Sql("DELETE FROM admin.options WHERE optionsection IN ('DXPort', 'CdtUtil')");
            try
            {
                byte[] payments = new byte[64], adjustments = new byte[64];
                int detail = 0;
                Answer<Form>(f =>
                {
                    var lists = f.Controls.OfType<CheckedListBox>().ToArray();
                    for (int i = 0; i < lists[0].Items.Count; i++)
                        lists[0].SetItemChecked(i, ((FullDefRecord)lists[0].Items[i]).Defid == 252);
                    for (int i = 0; i < lists[1].Items.Count; i++)
                        lists[1].SetItemChecked(i, false);
                    f.Controls.OfType<CheckBox>().Single().Checked = true;
                    ((Button)f.AcceptButton).PerformClick();
                });
                fixed (byte* p = payments) fixed (byte* a = adjustments)
                    Assert.Equal(1, Module1.NETW_LaunchDaySheetSelectPaymentAdjustmentTypeDialog(null, (sbyte*)p, 64, (sbyte*)a, 64, &detail));
                Assert.Equal(new byte[] { 252, 0 }, payments.Take(2).ToArray());
                Assert.Equal(0, adjustments[0]);
                Assert.Equal(1, detail);

                Answer<Form>(f =>
                {
                    f.Controls.OfType<CheckBox>().First(c => c.Name == "checkInclude0").Checked = true;
                    Refused(f);
                    f.Controls.OfType<TextBox>().First(t => t.Name == "textAccount0").Text = "Income:Dental";
                    f.Controls.OfType<TextBox>().First(t => t.Name == "textCustomer").Text = "Entrance Dental";
                    ((Button)f.AcceptButton).PerformClick();
                });
                Assert.Equal(1, Module1.NETW_LaunchDxPortExportSetupDialog(null));
                Assert.Equal("Income:Dental", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DXPort' AND optionkey = 'QBPRODUCTION'"));
                Assert.Equal("Entrance Dental", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'DXPort' AND optionkey = 'QBCUSTOMER'"));

                // "Do not show this again" lists the computer, and the notice is not shown there again.
                Answer<Form>(f =>
                {
                    f.Controls.OfType<CheckBox>().Single().Checked = true;
                    ((Button)f.AcceptButton).PerformClick();
                });
                Module1.LaunchCdtUpdateNotificationForm();
                Assert.Equal(Environment.MachineName, Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'CdtUtil' AND optionkey = 'DoNotNotifyAboutCdtUpdateOnMachines'"));
                Module1.LaunchCdtUpdateNotificationForm();
            }
            finally
            {
                Sql("DELETE FROM admin.fulldef WHERE deftype IN (6, 9) AND defid = 252");
                Sql("DELETE FROM admin.options WHERE optionsection IN ('DXPort', 'CdtUtil')");
            }
        }

        [Fact]
        public void ServerExportWarningPrintAndDownload_AnswerFromWhatTheyFind()
        {
            Assert.Equal(1, Module1.StartupServer());
            // The export warning shows while the last automatic export is marked started, unless it is turned off.
            bool shown = false;
            try
            {
                Rallato.Shared.Nondb.RegFuncs.WriteInfString("AutoDbCopy", "Started", "2026-12-13 22:00");
                Answer<Form>(f => { shown = true; f.DialogResult = DialogResult.OK; });
                Module1.ShowExportWarning();
                Assert.True(shown);
                shown = false;
                Rallato.Shared.Nondb.RegFuncs.WriteInfString("AutoDbCopy", "DisableWarning", "1");
                Module1.ShowExportWarning();
                Application.DoEvents();
            }
            finally
            {
                Rallato.Shared.Nondb.RegFuncs.WriteInfString("AutoDbCopy", "Started", null);
                Rallato.Shared.Nondb.RegFuncs.WriteInfString("AutoDbCopy", "DisableWarning", null);
            }
            byte[] missing = Encoding.ASCII.GetBytes("/tmp/no-such-entrance-document.pdf\0");
            fixed (byte* m = missing)
                Assert.Equal(0, Module1._DoPrintOfficeDocument(EDOCUMENTFORMAT.EDT_PDF, (sbyte*)m));
            // The download component's licence is refused (stand-in), so nothing is downloaded.
            byte[] url = Encoding.ASCII.GetBytes("http://127.0.0.1:1/file\0"), file = Encoding.ASCII.GetBytes("/tmp/entrance-download\0");
            fixed (byte* u = url) fixed (byte* f = file)
                Assert.False(Module1.NETWRAP_Web_DownloadFile((sbyte*)u, (sbyte*)f, 1));
        }
    

        // The native module calls from its own window's (STA) thread; the fee schedule forms need one.
        static void OnSta(Action act)
        {
            Exception error = null;
            var t = new System.Threading.Thread(() => { try { act(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw error;
        }

        [Fact]
        public void FeeSchedules_MaintenanceListsThemAndSetupAsksForOneThenSavesItsChange()
        {
            string clean = "DELETE FROM admin.feeschedule WHERE feeschedcategoryid = 331; DELETE FROM admin.feeschedulenames WHERE feeschedcategoryid = 331; DELETE FROM admin.proccode WHERE proccodeid = 987531";
            Sql(clean);
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, condition, multicode) VALUES (987531, 'T8753', 'Entrance exam', 'Exam', 1, 0, 0)");
            Sql("INSERT INTO admin.feeschedulenames (feeschedcategoryid, feename) VALUES (331, 'Entrance')");
            Sql("INSERT INTO admin.feeschedule (proccodeid, feeschedcategoryid, amt, amt2, useofficefee) VALUES (987531, 331, 50, 0, false)");
            try
            {
                string listed = null;
                OnSta(() =>
                {
                    Answer<FeeSchedule.FeeScheduleMaintenance>(f =>
                    {
                        listed = string.Join("|", ((ListView)f.Controls.Find("listViewSchedules", true).Single()).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                        f.Close();
                    });
                    Module1._LaunchFeeScheduleMaintDialog(null);
                });
                Assert.Contains("Entrance", listed);

                OnSta(() =>
                {
                    Answer<FeeSchedule.AutoFeeScheduleChangesForm>(f =>
                    {
                        Refused(f);   // no schedule picked
                        ((Rallato.Controls.Selection.SelectFeeScheduleDropMenu)f.Controls.Find("dropSchedule", true).Single()).SelectedScheduleID = 331;
                        ((ComboBox)f.Controls.Find("comboTransformation", true).Single()).SelectedItem = FeeSchedule.AutoFeeTransformation.Add;
                        ((NumericUpDown)f.Controls.Find("numericValue", true).Single()).Value = 5;
                        Answer<FeeSchedule.FeeScheduleChangeResultsForm>(r =>
                        {
                            ((Button)r.Controls.Find("buttonSave", true).Single()).PerformClick();
                            r.Close();
                        });
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    Module1._LaunchFeeScheduleSetupDialog(null);
                });
                Assert.Equal(55m, Convert.ToDecimal(Scalar("SELECT amt FROM admin.feeschedule WHERE feeschedcategoryid = 331 AND proccodeid = 987531")));
            }
            finally
            {
                Sql(clean);
            }
        }
    

        // Answers the message boxes that the dialog shows next, in turn.
        static void Reply(Form dialog, params DialogResult[] answers)
        {
            var left = new System.Collections.Generic.Queue<DialogResult>(answers);
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Visible && f.DialogResult == DialogResult.None);
                if (box == null)
                    return;
                box.DialogResult = left.Dequeue();
                if (left.Count == 0)
                    timer.Stop();
            };
            timer.Start();
        }

        [Fact]
        public void UserPermissions_AreSavedButTheLastAdministratorsRightsKeepTheWindowOpen()
        {
            string clean = "DELETE FROM admin.provider_view WHERE provid IN ('ZH9A', 'ZH9B'); DELETE FROM admin.securityright WHERE category = 'Zz H9'";
            Sql(clean);
            bool practice = Scalar("SELECT 1 FROM admin.rsc WHERE rscid = '-PR-'") == null;
            if (practice)
                Sql("INSERT INTO admin.rsc (rscid, rsctype, practicename) VALUES ('-PR-', 0, 'Zz H9 Dental')");
            Sql("INSERT INTO admin.securityright VALUES (226, 'Administrator', 'Zz Admin', 'Zz H9'), (227, 'Administrator3', 'Zz Admin 3', 'Zz H9'), (232, 'ViewSpecificWebsites', 'Zz Websites', 'Zz H9') ON CONFLICT DO NOTHING");
            // Administrator (226) and Administrator3 (227): bits 2 and 3 of byte 28.
            Sql("INSERT INTO admin.provider_view (provid, provtype, provclass, firstname, lastname, inactive, perm) VALUES " +
                "('ZH9A', 1, 1, 'Ann', 'Hnine', false, set_byte(decode(repeat('00', 128), 'hex'), 28, 12)), ('ZH9B', 2, 1, 'Ben', 'Hnine', false, DEFAULT)");
            try
            {
                bool stayedOpen = false;
                Answer<Rallato.Security.Management.UI.ManageUserPermissionsForm>(f =>
                {
                    var vm = f.ViewModel;
                    var close = (Button)f.Controls.Find("buttonClose", true).Single();
                    Rallato.Common.Security.IUserRightEntry right(int id) => vm.AllPermissions.First(r => (int)r.Permission == id);
                    vm.SelectedUser = vm.Users.Single(u => u.ProviderId == "ZH9A");
                    vm.RemovePermission(right(226));
                    vm.SelectedUser = vm.Users.Single(u => u.ProviderId == "ZH9B");
                    vm.AddPermission(right(232));
                    // Saved (Yes); no administrator is left and passwords stay on (No): the window stays open.
                    Reply(f, DialogResult.Yes, DialogResult.No);
                    close.PerformClick();
                    stayedOpen = f.Visible;
                    vm.SelectedUser = vm.Users.Single(u => u.ProviderId == "ZH9A");
                    vm.AddPermission(right(226));
                    Reply(f, DialogResult.Yes);
                    close.PerformClick();
                });
                Module1.ManageUserPermissions();
                Assert.True(stayedOpen);
                Assert.Equal(12, Convert.ToInt32(Scalar("SELECT get_byte(perm, 28) FROM admin.provider_view WHERE provid = 'ZH9A'")));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT get_byte(perm, 29) FROM admin.provider_view WHERE provid = 'ZH9B'")));
            }
            finally
            {
                Sql(clean);
                if (practice)
                    Sql("DELETE FROM admin.rsc WHERE rscid = '-PR-' AND practicename = 'Zz H9 Dental'");
            }
        }
    }
}
