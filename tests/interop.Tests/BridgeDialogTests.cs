using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectProvider;
using Xunit;

namespace interop.Tests
{
    /// <summary>
    /// The bridge's pickers, checks and agreement windows as the native modules call them, the windows
    /// answered by a timer on the modal loop. Every row is the test's own.
    /// </summary>
    public unsafe class BridgeDialogTests
    {
        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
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

        static string Text(byte[] b)
        {
            int end = Array.IndexOf(b, (byte)0);
            return Encoding.ASCII.GetString(b, 0, end < 0 ? b.Length : end);
        }

        static int SelectPatient(ref int patId, byte[] user, int flavor)
        {
            int id = patId, result;
            fixed (byte* u = user)
                result = Module1.SelectPatient(&id, (sbyte*)u, flavor, (int)Rallato.Common.EPelneroModule.Ledger);
            patId = id;
            return result;
        }

        [Fact]
        public void SelectPatient_WritesBackThePickAsTheModuleReadsItAndLeavesACancelAlone()
        {
            Sql("DELETE FROM admin.patient WHERE patid BETWEEN 987101 AND 987102");
            Sql(@"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, mi, addrid, emailaddr, pager, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid)
                  VALUES (987101, 987101, 987101, true, 0, 'Bridgeguar', 'Gwen', '', 0, '', '', 0, 0, 0, 0),
                         (987102, 987101, 987101, false, 0, 'Bridgekid', 'Ben', 'T', 0, '', '', 0, 0, 0, 0)");
            try
            {
                int patId = 0;
                byte[] user = new byte[64];
                Answer<SelectPatientForm>(f => { f.Controls.OfType<TextBox>().Single().Text = "Bridgekid"; f.DialogResult = DialogResult.OK; });
                Assert.Equal((int)SelectPatientForm.ReturnValueEnum.Ok, SelectPatient(ref patId, user, (int)SelectPatientForm.SelectPatientFormFlavor.FlavorPatient));
                Assert.Equal(987102, patId);
                Assert.Equal(" Bridgekid, Ben T. ", Text(user));

                // The guarantor flavor gives the picked patient's guarantor, marked with "*".
                Answer<SelectPatientForm>(f => { f.Controls.OfType<TextBox>().Single().Text = "Bridgekid"; f.DialogResult = DialogResult.OK; });
                Assert.Equal(1, SelectPatient(ref patId, user, (int)SelectPatientForm.SelectPatientFormFlavor.FlavorGuarantor));
                Assert.Equal(987101, patId);
                Assert.Equal("*Bridgeguar, Gwen ", Text(user));

                byte[] untouched = Encoding.ASCII.GetBytes("ADMIN\0");
                Answer<SelectPatientForm>(f => f.DialogResult = DialogResult.Cancel);
                Assert.Equal(0, SelectPatient(ref patId, untouched, 0));
                Assert.Equal(987101, patId);
                Assert.Equal("ADMIN", Text(untouched));
            }
            finally
            {
                Sql("DELETE FROM admin.patient WHERE patid BETWEEN 987101 AND 987102");
            }
        }

        [Fact]
        public void LaunchSelectProviderStaffForm_ListsByFilterAndGivesThePickedId()
        {
            Sql("DELETE FROM admin.rsc WHERE rscid IN ('ZIP1', 'ZIP2', 'ZIS1')");
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES ('ZIP1', 1, 0, 'Pia', 'Bridgeprov'), ('ZIP2', 1, 1, 'Otto', 'Bridgeprov'), ('ZIS1', 3, 0, 'Sid', 'Bridgestaff')");
            Rallato.POAssist.RallatoSysCache.Users.Refresh();
            byte[] initial = Encoding.ASCII.GetBytes("ZIS1\0");
            string[] listed = null;
            try
            {
                Func<int, int, bool, string> launch = (filter, showAll, ok) =>
                {
                    Answer<SelectProviderStaffForm>(f =>
                    {
                        ListBox list = f.Controls.OfType<ListBox>().Single();
                        listed = list.Items.Cast<object>().Select(i => i.ToString().Split(' ')[0]).Where(id => id.StartsWith("ZI")).ToArray();
                        if (showAll != 0)
                            list.SelectedItem = list.Items.Cast<object>().First(i => i.ToString().StartsWith("ZIP2"));
                        f.DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
                    });
                    sbyte* picked;
                    fixed (byte* i = initial)
                        picked = Module1.LaunchSelectProviderStaffForm(filter, showAll, (sbyte*)i, 0);
                    string id = new string(picked);
                    Marshal.FreeHGlobal((IntPtr)picked);
                    return id;
                };

                // Providers and staff: the initial id is the one selected.
                Assert.Equal("ZIS1", launch(7, 0, true));
                Assert.Equal(new[] { "ZIP1", "ZIS1" }, listed);
                // Providers only, inactive ones shown too.
                Assert.Equal("ZIP2", launch(3, 1, true));
                Assert.Equal(new[] { "ZIP1", "ZIP2" }, listed);
                Assert.Equal("", launch(7, 0, false));
            }
            finally
            {
                Sql("DELETE FROM admin.rsc WHERE rscid IN ('ZIP1', 'ZIP2', 'ZIS1')");
                Rallato.POAssist.RallatoSysCache.Users.Refresh();
            }
        }

        [Fact]
        public void HealthHistoryChecks_CountActiveItemsAndCriticalOnesApart()
        {
            Sql("DELETE FROM admin.hhlinkpat_item WHERE patid BETWEEN 987111 AND 987112");
            Sql("DELETE FROM admin.patient WHERE patid BETWEEN 987111 AND 987112");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname) VALUES (987111, 987111, 987111, true, 1, 'Alert', 'Ann'), (987112, 987112, 987112, true, 1, 'Alert', 'Al')");
            try
            {
                // Ann: an active item and a critical one that is no longer active; Al: an active critical item.
                Sql("INSERT INTO admin.hhlinkpat_item (patid, hhitemid, critical, popup, status, note, reporteddate) VALUES (987111, 1, false, false, true, 'Asthma', '2025-01-10'), (987111, 2, true, false, false, 'Latex', '2024-03-01'), (987112, 3, true, false, true, 'Penicillin', '2025-02-01')");
                Assert.Equal(1, Module1.LaunchHasHealthHistory(987111));
                Assert.Equal(0, Module1.LaunchHasCriticalHealthHistory(987111));
                Assert.Equal(1, Module1.LaunchHasCriticalHealthHistory(987112));
                Sql("UPDATE admin.hhlinkpat_item SET status = false WHERE patid = 987111");
                Assert.Equal(0, Module1.LaunchHasHealthHistory(987111));
            }
            finally
            {
                Sql("DELETE FROM admin.hhlinkpat_item WHERE patid BETWEEN 987111 AND 987112");
                Sql("DELETE FROM admin.patient WHERE patid BETWEEN 987111 AND 987112");
            }
        }

        [Fact]
        public void ProcessDateString_GivesTheTwoDigitYearFormAndLeavesAnUnreadableDateAlone()
        {
            byte[] output = new byte[16];
            int[] ymd = new int[3];
            Func<string, bool> process = text =>
            {
                byte[] input = Encoding.ASCII.GetBytes(text + "\0");
                fixed (byte* i = input)
                fixed (byte* o = output)
                fixed (int* d = ymd)
                    return Module1.ProcessDateString((sbyte*)i, input.Length, (sbyte*)o, output.Length, d, d + 1, d + 2);
            };
            Assert.True(process(new DateTime(2024, 3, 7).ToString("d")));
            Assert.Equal(new DateTime(2024, 3, 7).ToString(Rallato.Common.RegionSpecificStringGetter.GetSmallDateFormat().Replace("/", "'/'")), Text(output));
            Assert.Equal(8, Text(output).Length);
            Assert.Equal(new[] { 2024, 3, 7 }, ymd);

            Assert.False(process("next Tuesday"));
            Assert.Equal(new[] { 2024, 3, 7 }, ymd);
        }

        [Fact]
        public void ValidateEmailAddress_TakesNameAtDomainOnly()
        {
            Func<string, int> validate = text =>
            {
                byte[] b = Encoding.ASCII.GetBytes(text + "\0");
                fixed (byte* p = b)
                    return Module1.ValidateEmailAddress((sbyte*)p);
            };
            Assert.Equal(1, validate("front.desk@smile-dental.com"));
            Assert.Equal(0, validate("front desk@smile-dental.com"));
            Assert.Equal(0, validate("frontdesk@localhost"));
            Assert.Equal(0, validate(""));
        }

        [Fact]
        public void ShowPaymentAgreementSetup_ListsTheAgreementTemplatesAlone()
        {
            string name = "Bridge terms " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Sql("INSERT INTO admin.pmtagree (agreementtype, descript, financecharge, graceperiod, guarid) VALUES (2, ?, 12, 10, 0), (1, ?, 0, 0, 987121)", name, name);
            try
            {
                string[] rows = null;
                Answer<Form>(f =>
                {
                    rows = f.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["Name"].Value)).ToArray();
                    f.Close();
                });
                Module1.ShowPaymentAgreementSetup();
                Assert.Equal(1, rows.Count(r => r == name));
            }
            finally
            {
                Sql("DELETE FROM admin.pmtagree WHERE descript = ?", name);
            }
        }
        [Fact]
        public void LaunchCaseNoteTemplateSetupDlg_AddsATemplateNameThatTheListShows()
        {
            string name = "Bridge note " + Guid.NewGuid().ToString("N").Substring(0, 6);
            try
            {
                string[] listed = null;
                Answer<Form>(f =>
                {
                    f.Controls.OfType<TextBox>().Single().Text = name;
                    f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().First(b => b.Text == "Add").PerformClick();
                    listed = f.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(i => ((System.Collections.Generic.KeyValuePair<object, string>)i).Value).ToArray();
                    f.Close();
                });
                Module1._LaunchCaseNoteTemplateSetupDlg();
                Assert.Contains(name, listed);
                Assert.Contains(Rallato.Persist.EntityCollection<Rallato.PORep.TreatmentPlan.TxTemplateNameRecord>.LoadAll(), r => r.Description == name);
            }
            finally
            {
                Sql("DELETE FROM admin.fulldef WHERE descript = ?", name);
            }
        }

        static string Shown(Form form)
        {
            return string.Join(" | ", form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text));
        }

        [Fact]
        public void MoreInformation_ShowsThePatientOrTheNewPatientsDetails()
        {
            Sql("DELETE FROM admin.patient WHERE patid = 987131");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname) VALUES (987131, 987131, 987131, true, 1, 'Infoperson', 'Ida')");
            try
            {
                string shown = null;
                Answer<MoreInformationForm>(f => { shown = Shown(f); f.Close(); });
                Assert.Equal(987131, Module1._LaunchMoreInformation(987131, true, false));
                Assert.Contains("Name=Infoperson, Ida", shown);

                byte[][] details = new[] { "Newby, Nina", "12 Elm St", "", "Springfield", "IL", "62701", "(217)555-0100", "(217)555-0101", "nina@example.com" }
                    .Select(t => Encoding.ASCII.GetBytes(t + "\0")).ToArray();
                var pins = details.Select(d => GCHandle.Alloc(d, GCHandleType.Pinned)).ToArray();
                try
                {
                    var p = new sbyte*[pins.Length];
                    for (int i = 0; i < pins.Length; i++)
                        p[i] = (sbyte*)pins[i].AddrOfPinnedObject();
                    Answer<MoreInformationNewPatientForm>(f => { shown = Shown(f); f.Close(); });
                    Assert.Equal((int)DialogResult.Cancel, Module1._LaunchMoreInformationNP(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8]));
                    Assert.Contains("Newby, Nina", shown);
                    Assert.Contains("12 Elm St", shown);
                    Assert.Contains("nina@example.com", shown);
                }
                finally
                {
                    foreach (var h in pins)
                        h.Free();
                }
            }
            finally
            {
                Sql("DELETE FROM admin.patient WHERE patid = 987131");
            }
        }
    }
}
