using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuickLabelsDll;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace QuickLabels.Tests
{
    /// <summary>
    /// Quick Labels started with an appointment or a referral act, as the modules start it: the
    /// program's own argument handling, then its form (db/setup.sh must have run; needs a display).
    /// </summary>
    public class QuickLabelsProgramTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly Type Program = Assembly.Load("QuickLabels").GetType("QuickLabels.Program");
        private readonly int _id = new Random().Next(400000, 900000);

        public QuickLabelsProgramTests()
        {
            Sql("INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, status) VALUES (?, ?, true, 'Labelton', 'Quinn', 'R', 1)", _id, _id);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, last_name, first_name, mi, status, primdentalinsuredid, secdentalinsuredid, privacy_flags) VALUES (?, ?, 'Labelton', 'Quinn', 'R', 1, 0, 0, 0)", _id, _id);
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, apptreason) VALUES (?, ?, ?, 'Cleaning')", _id, _id, DateTime.Today.AddDays(7).AddHours(9).AddMinutes(30));
            Sql("INSERT INTO admin.address (addrid, street1, street2, city, state, zipcode) VALUES (?, '9 Referral Road', '', 'Shelbyville', 'IL', '62565')", _id);
            Sql("INSERT INTO admin.referral (refid, reftype, lastname, firstname, mi, title, addrid) VALUES (?, 2, 'Target', 'Tom', 'J', 'Dr.', ?)", _id, _id);
            Sql("INSERT INTO admin.refacts (refactsid, refid, patid, refactstype, refactdate, refbytype) VALUES (?, ?, ?, 1, '2026-10-05', 2)", _id, _id, _id);

            // The default labels' text, as the form writes it on its first start on a workstation.
            using (MainForm first = new MainForm())
                typeof(MainForm).GetMethod("UpdateDefaultLabels", Private).Invoke(first, null);
        }

        public void Dispose()
        {
            foreach (string table in new[] { "patient WHERE patid", "v_patient WHERE patient_id", "appt WHERE apptid", "address WHERE addrid", "referral WHERE refid", "refacts WHERE refactsid" })
                Sql($"DELETE FROM admin.{table} = ?", _id);
        }

        private static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        /// <summary>Runs the program's argument handling and hands its results to a new form, as Main does.</summary>
        private static MainForm FormFor(string argument)
        {
            foreach (string name in new[] { "_patientId", "_apptId", "_referralActsId" })
                Program.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            Program.GetField("_runSilentMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Program.GetMethod("ProcessCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { argument } });

            Func<string, object> value = name => Program.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return new MainForm
            {
                PatientId = (int)value("_patientId"),
                AppointmentId = (int)value("_apptId"),
                ReferralActsId = (int)value("_referralActsId"),
                RunSilentMode = (bool)value("_runSilentMode"),
            };
        }

        private static string Printed(MainForm form) => ((RichTextBox)typeof(MainForm).GetField("HiddenRTF", Private).GetValue(form)).Text;

        [Fact]
        public void AppointmentArgumentPrintsTheReminderForThatAppointmentsPatient()
        {
            using (MainForm form = FormFor("/aid" + _id))
            {
                Assert.Equal(_id, form.PatientId);
                form.Show();
                Application.DoEvents();

                ListView list = (ListView)typeof(MainForm).GetField("listView1", Private).GetValue(form);
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "* Selected Appt Reminder Label";
                Assert.Equal(1, list.SelectedItems.Count);
                typeof(MainForm).GetMethod("PrintButton_Click", Private).Invoke(form, new object[] { form, EventArgs.Empty });

                string printed = Printed(form);
                Assert.Contains("Quinn R Labelton", printed);
                Assert.Contains(DateTime.Today.AddDays(7).ToShortDateString() + " at ", printed);
            }
        }

        [Fact]
        public void ReferralArgumentPrintsTheReferredToLabelWithoutShowingTheForm()
        {
            using (MainForm form = FormFor("/REFID" + _id))
            {
                Assert.True(form.RunSilentMode);
                typeof(MainForm).GetMethod("MainForm_Load", Private).Invoke(form, new object[] { form, EventArgs.Empty });

                Assert.False(form.Visible);
                string[] lines = Printed(form).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
                Assert.Equal(new[] { "Dr. Tom J Target", "9 Referral Road", "Shelbyville, IL 62565" }, lines);
            }
        }
    }
}
